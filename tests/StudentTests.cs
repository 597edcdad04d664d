/*
 * Tests the student area with the seeded student account and seeded courses and quizzes, checking
 * pages, redirects and stored rows through Site.Sql. The last test signs in the seeded teacher to
 * check the course-name lookup.
 */
using Xunit;

namespace QuizTestingSystem.Tests
{
    public class StudentTests
    {
        /// <summary>
        /// Each call gives a new browser signed in as the seeded student.
        /// </summary>
        static Site Student()
        {
            var site = new Site();
            site.SignIn("student", "student123");
            return site;
        }

        [Fact]
        public void StudentLandsOnTheirDashboard()
        {
            Assert.Contains("Welcome, Sam Student", Student().Page);
        }

        [Fact]
        public void QuizzesListCoursesAndTheOpenQuizzesOfOne()
        {
            var site = Student();
            Assert.Contains("<td>Algebra</td><td>Tina Teacher</td>", site.Get("Students/Quizzes"));
            // ShowQuizzes redirects back to Quizzes and opens a modal listing only the chosen
            // course's quizzes.
            site.Get("Students/ShowQuizzes/2");
            Assert.Equal("/Students/Quizzes", site.Path);
            Assert.Contains("$('#myModal6').modal('show')", site.Page);
            Assert.Contains("<a href=\"/Students/TakeQuiz/2\">History Quiz 1</a>", site.Page);
            Assert.DoesNotContain("Algebra Quiz 1", site.Page);
            // Another student opening course 1's quizzes must not change the first student's list,
            // which still shows course 2's quiz and not course 1's.
            var other = new Site();
            other.SignIn(Site.CreateUser("Student", "pw"), "pw");
            other.Get("Students/ShowQuizzes/1");
            Assert.Contains("History Quiz 1", site.Get("Students/Quizzes"));
            Assert.DoesNotContain("Algebra Quiz 1", site.Page);
        }

        [Fact]
        public void TakeQuizShowsItsOwnCourseAndEachKindOfQuestion()
        {
            var site = Student();
            // The heading follows the requested quiz: quiz 2 shows History and quiz 1 shows
            // Algebra.
            Assert.Contains("<h4>History</h4>", site.Get("Students/TakeQuiz/2"));
            site.Get("Students/TakeQuiz/1");
            Assert.Contains("<h4>Algebra</h4>", site.Page);
            Assert.Contains("Time left", site.Page);
            // Inputs are named by question id: radio and checkbox values are option ids, question
            // 3 is free text, and question 4 is true or false.
            Assert.Contains("type=\"radio\" name=\"1\" value=\"5\"", site.Page);
            Assert.Contains("type=\"checkbox\" name=\"2\" value=\"4\"", site.Page);
            Assert.Contains("<textarea name=\"3\"", site.Page);
            Assert.Contains("type=\"radio\" name=\"4\" value=\"True\"", site.Page);
        }

        [Fact]
        public void SubmittedQuizStoresAResultAndTheAnswers()
        {
            var site = Student();
            // Field "2" is sent twice for two checkbox picks, and both are stored as "2,4".
            site.Post("Students/QuizSubmit", "quizId", "1", "1", "5", "2", "2", "2", "4", "3", "A name for a value", "4", "True");
            Assert.Contains("$('#myModal7').modal('show')", site.Page);
            // A single line expected for Results shows exactly one row: quiz 1, user 3, with 0
            // obtained.
            Assert.Equal("1|3|0", Site.Sql("select quizId || '|' || userId || '|' || obtained from Results"));
            Assert.Equal("5|2,4|A name for a value|True", Site.Sql("select group_concat(answer, '|') from (select answer from UserAnswers order by questionId)"));
            site.Post("Students/QuizSubmit", "quizId", "1", "1", "6", "2", "2", "3", "Again", "4", "False");
            // The second submission's answers are read under the newest result id, so they must be
            // stored against that new result.
            Assert.Equal("6|2|Again|False", Site.Sql("select group_concat(answer, '|') from (select answer from UserAnswers where resultId = (select max(Id) from Results) order by questionId)"));
        }

        [Fact]
        public void TeacherChecksRegisteredCourseNames()
        {
            var site = new Site();
            site.SignIn("teacher", "teacher123");
            // A registered course name gives "false" and an unknown one gives "true".
            Assert.Equal("false", site.Get("Teacher/checkCourseNameExists?name=Algebra"));
            Assert.Equal("true", site.Get("Teacher/checkCourseNameExists?name=Geometry"));
        }
    }
}
