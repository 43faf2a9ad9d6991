<%@ Application Inherits="VelmeDor.SPiDER.Web.Global" Language="C#" %>
