<%@ Page Language="C#" Inherits="symelin.common.controls.lookup.luSingle" %>
