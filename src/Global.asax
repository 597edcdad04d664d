<%@ Application Codebehind="Global.asax.cs" Inherits="QuizTestingSystem.MvcApplication" Language="C#" %>
