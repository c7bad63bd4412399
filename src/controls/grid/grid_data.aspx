<%@ Page Language="C#" Inherits="symelin.common.controls.grid.grid_data" %>
