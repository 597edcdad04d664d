/*
 * Tests the public home pages, sign-in and logout for each role, and the sample quiz, using fresh
 * Site browsers and seeded accounts. Landing paths and welcome names show the right dashboard was
 * reached, and modal scripts in the page show which outcome the server chose.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace QuizTestingSystem.Tests
{
    public class HomeTests
    {
        [Fact]
        public void HomePageListsTheCourses()
        {
            // Seeded course 1, General Knowledge, is linked to its sample quiz.
            Assert.Contains("<a href=\"/Home/Quiz/1\">General Knowledge</a>", new Site().Get(""));
        }

        [Theory]
        [InlineData("admin", "admin123", "Admin", "Site Admin")]
        [InlineData("teacher", "teacher123", "Teacher", "Tina Teacher")]
        [InlineData("outsider", "outsider123", "Outsider", "Olly Outsider")]
        public void SignInLandsOnTheDashboardAndLogoutEndsTheSession(string username, string password, string controller, string fullname)
        {
            var site = new Site();
            site.SignIn(username, password);
            Assert.Equal("/" + controller, site.Path);
            Assert.Contains("Welcome, " + fullname, site.Page);
            // Only the admin and outsider dashboards are checked for a non-zero course count.
            if (controller != "Teacher")
                Assert.Matches("id=\"courseCount\">[1-9][0-9]*<", site.Page);
            site.Get(controller + "/logout");
            // After logout the "login" key is gone, so Index must redirect to "/".
            site.Get(controller + "/Index");
            Assert.Equal("/", site.Path);
        }

        /// <summary>
        /// Each dashboard must keep its own user's name: another browser signing in a new user of
        /// the same type must not change the first browser's welcome text.
        /// </summary>
        [Theory]
        [InlineData("Admin", "Admin", "admin", "admin123", "Site Admin")]
        [InlineData("Student", "Students", "student", "student123", "Sam Student")]
        [InlineData("Teacher", "Teacher", "teacher", "teacher123", "Tina Teacher")]
        public void DashboardKeepsItsOwnNameWhenAnotherSignsIn(string usertype, string controller, string username, string password, string fullname)
        {
            var site = new Site();
            site.SignIn(username, password);
            // CreateUser signs the admin in its own Site, then a second new Site signs in as the
            // created user.
            new Site().SignIn(Site.CreateUser(usertype, "pw"), "pw");
            Assert.Contains("Welcome, " + fullname, site.Get(controller + "/Index"));
        }

        [Fact]
        public void WrongPasswordReturnsHomeWithTheModal()
        {
            var site = new Site();
            site.SignIn("admin", "wrong");
            Assert.Equal("/", site.Path);
            Assert.Contains("$('#myModal7').modal('show')", site.Page);
        }

        [Fact]
        public void SignInPageSignsIn()
        {
            var site = new Site();
            Assert.Contains("action=\"/Home/RedirectToAccount\"", site.Get("Home/SignIn"));
            site.SignIn("student", "student123");
            Assert.Equal("/Students", site.Path);
        }

        [Fact]
        public void SampleQuizListsExactlyTheWrongAnswers()
        {
            var course = AdminTests.CreateCourseWithQuestions();
            var site = new Site();
            // Each question's Alpha radio is named by question id, giving two matches in question
            // order.
            var ids = Regex.Matches(site.Get("Home/Quiz/" + course), "name=\"(\\d+)\" value=\"Alpha\"");
            // Beta is right for the first question and Alpha is wrong for the second (its answer
            // is Delta), so only the second question belongs in the wrong list.
            site.Post("Home/SampleQuizResult", ids[0].Groups[1].Value, "Beta", ids[1].Groups[1].Value, "Alpha");
            var wrong = Regex.Match(site.Page, "<ul id=\"wrong\">(.*?)</ul>", RegexOptions.Singleline).Value;
            Assert.DoesNotContain("First question", wrong);
            Assert.Contains("Second question", wrong);
            // Another course is loaded in a different browser, then this browser resubmits both
            // right answers; the score must still be 2 with an empty wrong list, so grading does
            // not follow the course most recently loaded elsewhere.
            new Site().Get("Home/Quiz/" + AdminTests.CreateCourseWithQuestions());
            site.Post("Home/SampleQuizResult", ids[0].Groups[1].Value, "Beta", ids[1].Groups[1].Value, "Delta");
            Assert.Contains("<span id=\"score\">2</span>", site.Page);
            Assert.Matches("<ul id=\"wrong\">\\s*</ul>", site.Page);
        }
    }
}
