/*
 * End-to-end tests of the admin area, run through Site browsers against the running application
 * and checked by page text, final paths and direct SQLite queries. Each test builds fresh names
 * with Site.Unique, so repeated runs can share one database. CreateCourseWithQuestions is public
 * and static because the home and outsider tests reuse it to get a course whose two questions have
 * known right answers.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace QuizTestingSystem.Tests
{
    public class AdminTests
    {
        /// <summary>Creates a short course with two questions (right answers Beta, then Delta); returns its id.</summary>
        public static string CreateCourseWithQuestions()
        {
            var admin = new Site();
            var name = CreateCourse(admin);
            var id = CourseId(admin, name);
            // Each pair is question text and the option name stored as correctAnswer; the course
            // name is appended to the text so each question is unique to this course.
            foreach (var question in new[] { new[] { "First question", "Beta" }, new[] { "Second question", "Delta" } })
            {
                // The form is loaded before each post so Post can send its anti-forgery token and
                // read the hidden course field from it.
                admin.Get("Admin/AddQuestion/" + id);
                // The "course" value is scraped from the form just loaded, not taken from id, and
                // "role" is sent with the same value as correctAnswer.
                admin.Post("Admin/AddQuestion/" + id, "question1", question[0] + " " + name, "alpha", "a", "beta", "b", "charlie", "c", "delta", "d",
                    "marks", "1", "course", Regex.Match(admin.Page, "name=\"course\" value=\"(\\d+)\"").Groups[1].Value, "correctAnswer", question[1], "role", question[1]);
            }
            return id;
        }

        static string CreateCourse(Site admin)
        {
            // Unique adds eight hex characters, giving a name such as "Course 1a2b3c4d".
            var name = Site.Unique("Course ");
            admin.SignIn("admin", "admin123");
            admin.Get("Admin/CreateCourse");
            admin.Post("Admin/CreateCourse", "courseName", name);
            return name;
        }

        /// <summary>
        /// Each course is listed as "name: " followed by its edit link, so the captured digits are
        /// that course's id.
        /// </summary>
        static string CourseId(Site admin, string name) =>
            Regex.Match(admin.Get("Admin/Courses"), name + ": <a href=\"/Admin/EditCourse/(\\d+)\"").Groups[1].Value;

        /// <summary>
        /// Student rows use the "Students" controller, so the usertype and the controller path are
        /// given separately.
        /// </summary>
        [Theory]
        [InlineData("Admin", "Admin")]
        [InlineData("Student", "Students")]
        [InlineData("Outsider", "Outsider")]
        public void ChangePasswordNeedsTheOldOne(string usertype, string controller)
        {
            var name = Site.CreateUser(usertype, "first");
            var site = new Site();
            site.SignIn(name, "first");
            // The change-password page opens its modal on load; a wrong old password must then
            // show passAlert and the right one succAlert.
            Assert.Contains("$('#changePassword').modal('show')", site.Get(controller + "/changePassword"));
            site.Post(controller + "/ChangePassword", "oldPass", "wrong", "newPass", "second");
            Assert.Contains("$('#passAlert').modal('show')", site.Page);
            site.Post(controller + "/ChangePassword", "oldPass", "first", "newPass", "second");
            Assert.Contains("$('#succAlert').modal('show')", site.Page);
            // A new Site has no cookies, so this sign-in proves the new password works in a fresh
            // session and lands on that role's dashboard.
            var again = new Site();
            again.SignIn(name, "second");
            Assert.Equal("/" + controller, again.Path);
        }

        [Fact]
        public void AdminActionsNeedAnAdmin()
        {
            // With no session, both Login and Users redirect to "/".
            var visitor = new Site();
            visitor.Get("Admin/Login");
            Assert.Equal("/", visitor.Path);
            visitor.Get("Admin/Users");
            Assert.Equal("/", visitor.Path);
            var student = new Site();
            student.SignIn("student", "student123");
            student.Get("Admin/Index");
            Assert.Equal("/", student.Path);
            // A signed-in student must not get the admin's password text from the user search.
            Assert.DoesNotContain("admin123", student.Get("Admin/SearchUsers?name=admin"));
        }

        [Fact]
        public void UsersAreCreatedSearchedEditedAndDeleted()
        {
            var name = Site.CreateUser("Teacher", "pw");
            var admin = new Site();
            admin.SignIn("admin", "admin123");
            // (?s) lets .*? run across lines from the username cell to the first edit link after
            // it, which carries that user's id.
            var id = Regex.Match(admin.Get("Admin/Users"), "(?s)" + name + "</td>.*?/Admin/Edit/(\\d+)").Groups[1].Value;
            // checkMailExists answers "false" when the username is already taken.
            Assert.Equal("false", admin.Get("Admin/checkMailExists?username=" + name));
            Assert.Contains("\"fullname\":\"Full " + name + "\"", admin.Get("Admin/SearchUsers?name=" + name));
            admin.Get("Admin/Edit/" + id);
            admin.Post("Admin/Edit/" + id, "userId", id, "username", name, "password", "pw", "fullname", "Renamed " + name, "usertype", "Teacher");
            Assert.Contains("Renamed " + name, admin.Get("Admin/Users"));
            // The GET shows a confirmation page naming the user; only the POST deletes.
            Assert.Contains("Delete " + name, admin.Get("Admin/Delete/" + id));
            admin.Post("Admin/Delete/" + id);
            Assert.DoesNotContain(name, admin.Get("Admin/Users"));

            // Rows are counted before a create with an empty username; an unchanged count after
            // shows the form was rejected without inserting anything.
            var count = Site.Sql("select count(*) from users");
            admin.Get("Admin/Create");
            admin.Post("Admin/Create", "username", "", "password", "pw", "usertype", "Student");
            Assert.Equal(count, Site.Sql("select count(*) from users"));
        }

        [Fact]
        public void ShortCoursesAreCreatedCheckedAndRenamed()
        {
            var admin = new Site();
            var name = CreateCourse(admin);
            var id = CourseId(admin, name);
            Assert.Contains("/Admin/AddQuestion/" + id, admin.Page);
            // A taken course name makes checkCourseNameExists answer "false".
            Assert.Equal("false", admin.Get("Admin/checkCourseNameExists?courseName=" + name));
            admin.Get("Admin/EditCourse/" + id);
            admin.Post("Admin/EditCourse/" + id, "courseId", id, "courseName", "Renamed " + name);
            Assert.Contains("Renamed " + name + ": ", admin.Get("Admin/Courses"));
        }

        [Fact]
        public void AddedQuestionShowsInTheSampleQuiz()
        {
            var id = CreateCourseWithQuestions();
            Assert.Contains("First question", new Site().Get("Home/Quiz/" + id));
            // SQLite joins the two columns with ||; the first question by questionId gives
            // "Beta|b", the right option's name and the text posted for beta.
            Assert.Equal("Beta|b", Site.Sql("select correctAnswer || '|' || answer from questions where courseId = " + id + " order by questionId limit 1"));
        }
    }
}
