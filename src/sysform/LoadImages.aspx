<%@ Page Language="C#" Inherits="symelin.common.sysform.LoadImages" %>
