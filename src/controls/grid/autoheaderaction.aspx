<%@ Page Language="C#" Inherits="symelin.common.controls.grid.autoheaderaction" %>
