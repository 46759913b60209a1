<%@ WebService Language="C#" Class="Android_New" %>
