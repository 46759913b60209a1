<%@ WebService Language="C#" Class="SendEmail" %>
