<%@ Application Inherits="symelin.Global" %>
