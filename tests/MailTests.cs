/*
 * Tests visitor queries answered by mail, password recovery and free subscription, reading
 * delivered messages through Site.Mail and outcomes through page modals. Every address is made
 * unique, so each test finds only its own messages.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace QuizTestingSystem.Tests
{
    public class MailTests
    {
        [Fact]
        public void QueryIsListedThenAnsweredByMail()
        {
            var email = Site.Unique("q") + "@quiz.example";
            var visitor = new Site();
            // The home page is loaded first so the feedback post carries that page's anti-forgery
            // token.
            visitor.Get("");
            visitor.Post("Home/Feedback", "email", email, "query", "Query from " + email);
            var admin = new Site();
            admin.SignIn("admin", "admin123");
            // The query's row ends in its reply link; the group captures that path without the
            // leading slash so it can be passed to Get.
            var reply = Regex.Match(admin.Get("Admin/HandleQueries"), "Query from " + email + "</td><td><a href=\"/(Admin/Reply/\\d+)\"");
            Assert.True(reply.Success);
            admin.Get(reply.Groups[1].Value);
            // The reply form's hidden cafeId field carries the query's id.
            admin.Post("Admin/SendMail", "cafeId", Regex.Match(admin.Page, "name=\"cafeId\" value=\"(\\d+)\"").Groups[1].Value, "Subject", "About your query", "Message", "Here is the answer");
            // Assert.Single fails unless exactly one message reached this address, and returns it.
            var mail = Assert.Single(Site.Mail(email));
            Assert.Contains("Subject: About your query", mail);
            Assert.Contains("Here is the answer", mail);
            // Once answered, the query no longer appears among those to handle.
            Assert.DoesNotContain("Query from " + email, admin.Get("Admin/HandleQueries"));
        }

        [Fact]
        public void FailedReplyLeavesTheQueryOpen()
        {
            // This address has no domain part, so sending to it fails.
            var email = Site.Unique("no-address-");
            var visitor = new Site();
            visitor.Get("");
            visitor.Post("Home/Feedback", "email", email, "query", "Query from " + email);
            var admin = new Site();
            admin.SignIn("admin", "admin123");
            var id = Regex.Match(admin.Get("Admin/HandleQueries"), "Query from " + email + "</td><td><a href=\"/Admin/Reply/(\\d+)\"").Groups[1].Value;
            // Read asserts a success status, so a failed reply surfaces as an exception; the query
            // must then still be listed.
            Assert.ThrowsAny<System.Exception>(() => admin.Post("Admin/SendMail", "cafeId", id, "Subject", "About your query", "Message", "Here is the answer"));
            Assert.Contains("Query from " + email, admin.Get("Admin/HandleQueries"));
            // Read sets Status before asserting, so the NotFound for an unknown id can still be
            // checked after the throw.
            Assert.ThrowsAny<System.Exception>(() => admin.Post("Admin/SendMail", "cafeId", "999999", "Subject", "About your query", "Message", "Here is the answer"));
            Assert.Equal(System.Net.HttpStatusCode.NotFound, admin.Status);
        }

        [Fact]
        public void ForgottenPasswordIsReplacedAndMailed()
        {
            var email = Site.Unique("f") + "@quiz.example";
            var name = Site.CreateUser("Student", "old", email);
            var site = new Site();
            Assert.Contains("$('#myModal9').modal('show')", site.Get("Home/ForgetPassword"));
            // The extra "Recover Account" pair is the submit button's name and value.
            site.Post("Home/ForgetPass", "uname", name, "Recover Account", "Recover Account");
            Assert.Contains("$('#myModal11').modal('show')", site.Page);
            var mail = Assert.Single(Site.Mail(email));
            Assert.Contains("Subject: Recover Account", mail);
            var password = Regex.Match(mail, "Your new password: (\\d+)").Groups[1].Value;
            // The old password is now refused, so sign-in returns the home page with its error
            // modal.
            Assert.Contains("$('#myModal7').modal('show')", new Site().SignIn(name, "old"));
            var again = new Site();
            again.SignIn(name, password);
            Assert.Equal("/Students", again.Path);
        }

        [Fact]
        public void UnknownUsernameGetsNoMail()
        {
            var site = new Site();
            // With an empty address the filter is just "To: ", so this counts every stored message
            // before and after the request.
            var sent = Site.Mail("").Length;
            site.Post("Home/ForgetPass", "uname", Site.Unique("nobody"), "Recover Account", "Recover Account");
            Assert.Contains("$('#myModal10').modal('show')", site.Page);
            Assert.Equal(sent, Site.Mail("").Length);
        }

        [Fact]
        public void FreeSubscriptionMailsAPasswordThatSignsIn()
        {
            var name = Site.Unique("s");
            var site = new Site();
            site.Get("");
            // An empty username fails validation: the page shows the error for that property, no
            // success modal, and no mail is sent.
            site.Post("Home/OutsiderSubs", "username", "", "email", name + "@quiz.example");
            Assert.Contains("Property: username", site.Page);
            Assert.DoesNotContain("$('#myModal11').modal('show')", site.Page);
            Assert.Empty(Site.Mail(name + "@quiz.example"));
            site.Get("");
            site.Post("Home/OutsiderSubs", "username", name, "email", name + "@quiz.example");
            // The mailed password is all digits, and signing in with it must reach the outsider
            // dashboard.
            var password = Regex.Match(Assert.Single(Site.Mail(name + "@quiz.example")), "Your Password: (\\d+)").Groups[1].Value;
            site.SignIn(name, password);
            Assert.Equal("/Outsider", site.Path);
        }
    }
}
