<%@ Application Inherits="Global" Language="C#" %>
