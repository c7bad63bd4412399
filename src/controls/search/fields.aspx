<%@ Page Language="C#" Inherits="symelin.common.controls.search.fields" %>
