<%@ Application Inherits="TalsaTix.Tool.Api.WebApiApplication" Language="C#" %>
