/*
 * Checks that a signed-in outsider sees a newly made short course, gets a timed quiz with both its
 * questions, and after submitting returns to the course list with an alert before reaching the
 * result page.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace QuizTestingSystem.Tests
{
    public class OutsiderTests
    {
        [Fact]
        public void OutsiderTakesAShortCourseQuiz()
        {
            var course = AdminTests.CreateCourseWithQuestions();
            var site = new Site();
            site.SignIn("outsider", "outsider123");
            Assert.Contains("href=\"/Outsider/takeQuiz/" + course + "\"", site.Get("Outsider/Courses"));
            site.Get("Outsider/takeQuiz/" + course);
            Assert.Contains("Time left", site.Page);
            var ids = Regex.Matches(site.Page, "name=\"(\\d+)\" value=\"Alpha\"");
            Assert.Equal(2, ids.Count);
            // One right answer (Beta) and one wrong one (Alpha).
            site.Post("Outsider/SampleQuizResult", ids[0].Groups[1].Value, "Beta", ids[1].Groups[1].Value, "Alpha");
            Assert.Equal("/Outsider/Courses", site.Path);
            Assert.Contains("alert(1)", site.Page);
            Assert.Contains("Back to courses", site.Get("Outsider/qresult"));
        }
    }
}
