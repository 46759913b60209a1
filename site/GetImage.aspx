<%@ Page Language="C#" AutoEventWireup="true" Inherits="GetImage" %>
