<%@ WebService Language="C#" Class="SendData" %>
