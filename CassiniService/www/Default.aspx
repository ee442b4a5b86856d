<%@ Page Language="C#" %>
<html><body>Cassini Service: <%= DateTime.Now.ToString("u") %></body></html>
