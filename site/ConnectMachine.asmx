<%@ WebService Language="C#" Class="ConnectMachine" %>
