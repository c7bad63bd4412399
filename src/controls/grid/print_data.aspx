<%@ Page Language="C#" Inherits="symelin.common.controls.grid.print_data" %>
