/*
 * Serves the pages of an outsider user: a dashboard with counts, a password change, a list of
 * short courses, a timed sample quiz with scoring, and logout. Session["login"] holds the user id
 * that Login and Index check before showing anything. takeQuiz stores the chosen course id and a
 * ten-minute deadline in the session, and SampleQuizResult reads the course id back to score the
 * posted answers. Alerts travel as script strings in TempData across the redirects to Index or
 * Courses. Every query goes through the one entity context that each controller instance creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using QuizTestingSystem.Models;

namespace QuizTestingSystem.Controllers
{
    public class OutsiderController : Controller
    {
        // GET: Outsider
        static string fullname;
        /// <summary>
        /// Entity context shared by every action of this controller instance.
        /// </summary>
        QuizlyEntities1 q = new QuizlyEntities1();
        static int courseId=0;
        /// <summary>
        /// Sends a visitor with no login in the session to the home page, and a logged-in user to
        /// the dashboard.
        /// </summary>
        public ActionResult Login()
        {
            if (Session["login"] == null)
            {
                return RedirectToAction("Index", "Home");
            }
            return RedirectToAction("Index", "Outsider");
        }
            
        public ActionResult Index()
        {
           
            if (Session["login"] == null)
            {
                return RedirectToAction("Index", "Home");
            }
            ViewBag.userCount = q.users.Count()-1;
             ViewBag.queriesCount = q.feedbacks.Count();
            ViewBag.courseCount = q.courses.Count();
            // The null check above guarantees a value here, and the cast requires it to be a boxed
            // int.
            int userId = (int)Session["login"];
            user logged = q.users.Where(users => users.userId.Equals(userId)).FirstOrDefault();
            ViewBag.name = logged != null ? logged.fullname : null;
            return View();
        }
        public ActionResult changePassword()
        {
            // TempData survives the redirect, so the next request can emit this script to open the
            // password modal on load.
            TempData["changePass"] = "<script> $(window).on('load',function() { $('#changePassword').modal('show'); }); </script>";
            return RedirectToAction("Index", "Outsider");
        }
        [HttpPost]
        public ActionResult ChangePassword()
        {
            // Unlike Index, this action does not check the session first, so the cast requires an
            // int login value to be present.
            int id = (int)Session["login"];
            string old = Request["oldPass"];
            string newPass = Request["newPass"];
            // The account is found only when the id and the old password both match, so a wrong
            // old password leaves account null.
            IQueryable<user> auth = q.users.Where(users => users.userId.Equals(id) & users.password.Equals(old));
            user account = auth.FirstOrDefault();
            if (account == null)
            {
                TempData["passAlert"] = "<script> $(window).on('load',function() { $('#passAlert').modal('show'); }); </script>";
                return RedirectToAction("Index", "Outsider");
            }
            account.password = newPass;
            // Marking the entry Modified makes SaveChanges write the new password as an update.
            q.Entry(account).State = System.Data.Entity.EntityState.Modified;
            q.SaveChanges();
            TempData["succAlert"] = "<script> $(window).on('load',function() { $('#succAlert').modal('show'); }); </script>";
            return RedirectToAction("Index", "Outsider");
        }
        public ActionResult Courses()
        {
            
            // Only courses whose type equals "Short" are offered for the sample quiz.
            IQueryable<cours> courses = q.courses.Where(course => course.type.Equals("Short"));
            ViewData["Courses"] = courses.ToList();
            return View();
        }
        public ActionResult takeQuiz(int id)
        {
            Session["courseId"] = id;
            // The old deadline is removed first, so the null check below always passes and each
            // visit starts a fresh ten-minute timer.
            Session.Remove("Rem_Time");

            cours selectedCourse = q.courses.Where(course => course.courseId.Equals(id)).FirstOrDefault();
            ViewData["Course"] = selectedCourse;
            var quest = from course in q.courses
                       join question in q.questions on course.courseId equals question.courseId
                       select new { course, question };

            var questions = quest.Where(h => h.course.courseId.Equals(id)).Select(h => h.question);
            ViewData["ques"] = questions.ToList();
            if (Session["Rem_Time"] == null)
            {
                // The deadline is stored as text, for example 05-03-2024 2:15:00 PM for a quiz
                // opened at 2:05:00 PM.
                Session["Rem_Time"] = DateTime.Now.AddMinutes(10).ToString("dd-MM-yyyy h:mm:ss tt");
            }
            ViewBag.Rem_Time = Session["Rem_Time"];
            return View();
        }
        [HttpPost]
        public ActionResult SampleQuizResult(FormCollection myform)
        {
            int score = 0;
            // With no course in the session the id falls back to 0, which selects the questions of
            // course 0.
            int selectedCourseId = Session["courseId"] != null ? (int)Session["courseId"] : 0;

            var quest = from course in q.courses
                        join question in q.questions on course.courseId equals question.courseId
                        select new { course, question };
            
            var questions = quest.Where(h => h.course.courseId.Equals(selectedCourseId)).Select(h => h.question).ToList();
            foreach (var item in questions)
            {
                // Each form field is keyed by a question id, so an unanswered question yields null
                // for that key.
                string selectedVal = myform[item.questionId.ToString()];
                if (selectedVal == item.correctAnswer)
                {
                    score++;
                }
            }
            ViewBag.score = score;
            // The score reaches the Courses page through TempData; for example, three matching
            // answers out of five put alert(3) into the script.
            TempData["alert"] = "<script>$(document).ready(function(){ alert(" + score + ");  });</script>";
            return RedirectToAction("Courses", "Outsider");
        }
        public ActionResult qresult()
        {
            return View();
        }
        public ActionResult logout()
        {
            // Once login is null, Index and Login redirect to the home page.
            Session["login"] = null;
            return RedirectToAction("Index", "Home");
        }
    }
}
