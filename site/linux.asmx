<%@ WebService Language="C#" Class="linux" %>
