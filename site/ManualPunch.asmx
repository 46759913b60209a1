<%@ WebService Language="C#" Class="ManualPunch" %>
