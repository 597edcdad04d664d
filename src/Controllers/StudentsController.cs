/*
 * Runs a signed-in student's pages: it caches the student's name, changes the password, lists open
 * quizzes per course, renders a quiz with a deadline and stores submitted answers. The session key
 * "login" holds the user id and is read by Login, ChangePassword and QuizSubmit, while "fullname"
 * and "selectedCourseId" are written by Login and ShowQuizzes and read by Index and Quizzes. Modal
 * dialogs are queued as script snippets in TempData just before a redirect. Every query goes
 * through the one context field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using QuizTestingSystem.Models;

namespace QuizTestingSystem.Controllers
{
    public class StudentsController : Controller
    {
        /// <summary>
        /// Falls back to 0 when the session entry is missing or not an int, so Quizzes then filters
        /// on course id 0.
        /// </summary>
        private int selectedCourseId { get { return Session["selectedCourseId"] as int? ?? 0; } set { Session["selectedCourseId"] = value; } }
        private string fullname { get { return (string)Session["fullname"]; } set { Session["fullname"] = value; } }
        /// <summary>
        /// One context serves every action of this controller instance.
        /// </summary>
        QuizlyEntities1 q = new QuizlyEntities1();


        public ActionResult Login()
        {
            // With no user id in the session nobody is signed in, so the visitor is sent back
            // home.
            if (Session["login"] == null)
            {
                return RedirectToAction("Index", "Home");
            }
            int userId = (int)Session["login"];
            // Reads the user once so that Index can show the name from Session without querying
            // again.
            user user = q.users.Where(users => users.userId.Equals(userId)).FirstOrDefault();
            fullname = user.fullname;
            return RedirectToAction("Index", "Students");
        }

        // GET: Students
        public ActionResult Index()
        {
            ViewBag.fullname = fullname;
            return View();
        }

        public ActionResult changePassword()
        {
            // TempData lasts through the redirect, so this snippet is available to the Index
            // request that follows.
            TempData["changePass"] = "<script> $(window).on('load',function() { $('#changePassword').modal('show'); }); </script>";
            return RedirectToAction("Index", "Students");
        }

        [HttpPost]
        public ActionResult ChangePassword()
        {
            int id = (int)Session["login"];
            string old = Request["oldPass"];
            string newPass = Request["newPass"];
            // Filters on both id and old password; an empty result means the old password did not
            // match.
            var user = q.users.Where(users => users.userId.Equals(id) && users.password.Equals(old));
            var account = user.FirstOrDefault();
            if (account == null)
            {
                TempData["passAlert"] = "<script> $(window).on('load',function() { $('#passAlert').modal('show'); }); </script>";
                return RedirectToAction("Index", "Students");
            }
            else
            {
                account.password = newPass;
                // Marking the entity Modified makes SaveChanges write the new password.
                q.Entry(account).State = System.Data.Entity.EntityState.Modified;
                q.SaveChanges();
                TempData["succAlert"] = "<script> $(window).on('load',function() { $('#succAlert').modal('show'); }); </script>";
                return RedirectToAction("Index", "Students");
            }
        }

        public ActionResult Quizzes()
        {
            // Pairs every course with its instructor's user row to get the instructor name;
            // courses are not filtered here.
            var courses = q.RegCourses.Join(q.users,
                course => course.instructorId,
                users => users.userId,
                (course, users) => new course_quiz
                {
                    userId = users.userId,
                    courseId = course.Id,
                    courseName = course.name,
                    instructorName = users.fullname,
                    type = course.type
                });
            // Keeps only quizzes of the course chosen through ShowQuizzes whose done flag is 0.
            var quizzes = q.Quizs.Where(quiz => quiz.courseId == selectedCourseId && quiz.done == 0);
            ViewData["Quizzes"] = quizzes.ToList();
            ViewData["Courses"] = courses.ToList();
            return View();
        }

        public ActionResult ShowQuizzes(int id)
        {
            TempData["showQuizzes"] = "<script> $(window).on('load',function() { $('#myModal6').modal('show'); }); </script>";
            // Stores the choice in Session so the redirected Quizzes request filters by it.
            selectedCourseId = id;
            return RedirectToAction("Quizzes", "Students");
        }

        public ActionResult TakeQuiz(int id)
        {
            // Dropping the stored deadline means the check below always sets a new one, so each
            // load restarts the timer.
            Session.Remove("Rem_Time");
            var selectedCourse = q.Quizs.Where(quiz => quiz.Id == id).Join(q.RegCourses,
                quiz => quiz.courseId,
                course => course.Id,
                (quiz, course) => course).FirstOrDefault();
            ViewBag.CourseName = selectedCourse;
            var selectedQuiz = q.Quizs.Where(quiz => quiz.Id.Equals(id)).FirstOrDefault();
            ViewBag.QuizTitle = selectedQuiz;
           
            // MC rows with possibleAnswers 1 are listed here and rows with 2 go to the
            // multi-answer list below.
            var mcqs = q.RegQuestions.Join(q.MCs,
     quest => quest.Id,
     mcq => mcq.questionId,
     (quest, mcq) => new { quest, mcq }).Where(h => h.mcq.possibleAnswers == 1 && h.quest.quizId.Equals(id)).Select(h=> h.mcq);

            ViewData["mcqs"] = mcqs.ToList();

            var multiAnswerMcqs = q.RegQuestions.Join(q.MCs,
      quest => quest.Id,
      mas => mas.questionId,
      (quest, mas) => new { quest, mas })
   .Where
   (h => h.mas.possibleAnswers == 2
   &&
   h.quest.quizId.Equals(id))
   .
   Select
   (h => h.mas);
            ViewData["mas"] = multiAnswerMcqs.ToList();

            var oas = q.RegQuestions.Join(q.OAs,
      quest => quest.Id,
      oa => oa.questionId,
      (quest, oa) => new { quest, oa })
   .Where
   (h => h.quest.quizId.Equals(id)
   )
   .
   Select
   (h => h.oa);
            ViewData["oa"] = oas.ToList();
            var tfs = q.RegQuestions.Join(q.TrueFalses,
                 quest => quest.Id,
                 tf => tf.questionId,
                 (quest, tf) => new { quest, tf })
                 .Where
                 (h => h.quest.quizId.Equals(id))
                 .
                 Select
                 (h => h.tf);
            ViewData["tf"] = tfs.ToList();

            if (Session["Rem_Time"] == null)
            {
                // The deadline is now plus time1 minutes as text, e.g. 9:15:00 AM with time1 of 20
                // gives 9:35:00 AM in this format.
                Session["Rem_Time"] = DateTime.Now.AddMinutes((double)selectedQuiz.time1).ToString("dd-MM-yyyy h:mm:ss tt");
            }
            ViewBag.Rem_Time = Session["Rem_Time"];
            return View();
        }

        [HttpPost]
        public ActionResult QuizSubmit()
        {
            // int.Parse throws if the form has no numeric quizId field.
            int quizId = int.Parse(Request["quizId"]);
            int userId = (int)Session["login"];
            var questions = q.Quizs.Join(q.RegQuestions,
     quiz => quiz.Id,
     ques => ques.quizId,
     (quiz, ques) => new { quiz, ques }).Where(h => h.quiz.Id.Equals(quizId)).Select(h => h.ques).ToList();
            // The Result is saved first so that its generated Id exists before the answers point
            // to it.
            Result newResult = new Result();
            newResult.quizId = quizId;
            newResult.userId = userId;
            q.Results.Add(newResult);
            q.SaveChanges();
            foreach (RegQuestion r in questions)
            {
                UserAnswer ua = new UserAnswer();
                ua.questionId = r.Id;
                ua.resultId = newResult.Id;
                // Each answer comes from the form field named after the question id; a missing
                // field stores null.
                ua.answer = Request[r.Id.ToString()];
                q.UserAnswers.Add(ua);
                q.SaveChanges();
            }
            TempData["alert"] = "<script> $(window).on('load',function() { $('#myModal7').modal('show'); }); </script>";
            return RedirectToAction("Quizzes", "Students");
        }

        public ActionResult logout()
        {
            // Only the login entry is cleared; fullname and selectedCourseId stay in the session.
            Session["login"] = null;
            return RedirectToAction("Index", "Home");
        }
    }
}
