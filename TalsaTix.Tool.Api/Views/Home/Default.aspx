<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html><head><title>TalsaTix</title></head><body><p>TalsaTix tool API</p></body></html>
