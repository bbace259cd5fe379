<%@ Application Inherits="DA_Web.MvcApplication" Language="C#" %>
