<%@ Application Inherits="KendoGridSample.MvcApplication" %>
