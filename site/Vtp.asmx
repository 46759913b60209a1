<%@ WebService Language="C#" Class="Vtp" %>
