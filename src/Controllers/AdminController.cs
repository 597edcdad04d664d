/*
 * An ASP.NET MVC admin area backed by one Entity Framework context. Before every action, a check
 * reads the user id from Session["login"] and lets the request through only for an Admin account.
 * The actions manage user accounts, "Short" courses and their four-option questions, unanswered
 * feedback queries and the admin's own password. Login stores the admin's full name in the
 * session, and Index and Users read it back. Modal pop-ups are triggered by script snippets placed
 * in TempData so they survive the redirect to Index.
 */
using QuizTestingSystem.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Net.Mail;

namespace QuizTestingSystem.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// Session-backed full name of the signed-in admin. It is null until Login has run in the
        /// current session.
        /// </summary>
        string fullname { get { return (string)Session["fullname"]; } set { Session["fullname"] = value; } }

        /// <summary>
        /// A new controller is built for each request, so each request works with its own context.
        /// </summary>
        QuizlyEntities1 q = new QuizlyEntities1();

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            int? userId = Session["login"] as int?;
            // A missing or non-int session value gives a null userId, which matches no row.
            // Setting filterContext.Result makes MVC skip the action and redirect to Home instead.
            if (!q.users.Any(users => users.userId == userId && users.usertype == "Admin"))
            {
                filterContext.Result = RedirectToAction("Index", "Home");
            }
        }

        public ActionResult Login()
        {
            // A direct cast is used here because the filter has already redirected any request
            // without an int login value.
            int userId = (int)Session["login"];
            user logged = (from users in q.users where users.userId.Equals(userId) select users).FirstOrDefault();
            fullname = logged.fullname;
            return RedirectToAction("Index", "Admin");
        }
        public ActionResult Index()
        {
            if (Session["login"] == null)
            {
                return RedirectToAction("Index", "Home");
            }
            // One is subtracted from the row count, so 5 user rows are shown as 4.
            ViewBag.userCount = q.users.Count() - 1;
            ViewBag.queriesCount = q.feedbacks.Count();
            ViewBag.courseCount = q.courses.Count();
            ViewBag.name = fullname;
            return View();
        }
        public ActionResult Users()
        {
            // Filters by the full name that Login stored, so every account with that same full
            // name is hidden, not just the admin's own.
            var user = from users in q.users where !users.fullname.Equals(fullname) select users;
            return View(user.ToList());
        }
        public ActionResult changePassword()
        {
            // This GET only queues the script that opens the change-password modal once Index
            // loads after the redirect.
            TempData["changePass"] = "<script> $(window).on('load',function() { $('#changePassword').modal('show'); }); </script>";
            return RedirectToAction("Index", "Admin");
        }

        [HttpPost]
        public ActionResult ChangePassword()
        {
            int id = (int)Session["login"];
            string old = Request["oldPass"];
            string newPass = Request["newPass"];
            // A row is found only when both the session id and the typed old password match. A
            // wrong old password therefore yields null.
            var user = from users in q.users where users.userId.Equals(id) & users.password.Equals(old) select users;
            user account = user.FirstOrDefault();
            if (account == null)
            {
                TempData["passAlert"] = "<script> $(window).on('load',function() { $('#passAlert').modal('show'); }); </script>";
                return RedirectToAction("Index", "Admin");
            }
            account.password = newPass;
            // Marking the entity Modified makes SaveChanges write all of its properties, not just
            // the password.
            q.Entry(account).State = System.Data.Entity.EntityState.Modified;
            q.SaveChanges();
            TempData["succAlert"] = "<script> $(window).on('load',function() { $('#succAlert').modal('show'); }); </script>";
            return RedirectToAction("Index", "Admin");
        }
        public JsonResult checkMailExists(string username)
        {
            // Returns true when no account uses the username, so true means the name is free.
            return Json(!q.users.Any(user => user.username == username), JsonRequestBehavior.AllowGet);
        }
        public ActionResult Create()
        {
            return View();
        }
        public JsonResult SearchUsers(string name)
        {
            // Exact username match; when there is none, the JSON body is null.
            var user = from users in q.users where users.username.Equals(name) select users;
            user results = user.FirstOrDefault();
            return Json(results, JsonRequestBehavior.AllowGet);
        }
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult Create(user user)
        {
            // An invalid model is not saved, and the user is still redirected to the list without
            // any error shown.
            if (ModelState.IsValid)
            {
                q.users.Add(user);
                q.SaveChanges();
            }
            return RedirectToAction("Users", "Admin");
        }

        public ActionResult Edit(int id)
        {
            user user = q.users.Find(id);
            if (user == null)
            {
                return HttpNotFound();
            }
            return View(user);
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult Edit(user user)
        {
            if (ModelState.IsValid)
            {
                // The posted object is attached as Modified, so every property value bound from
                // the form is saved over the stored row.
                q.Entry(user).State = System.Data.Entity.EntityState.Modified;
                q.SaveChanges();
                return RedirectToAction("Users", "Admin");
            }
            return View(user);
        }

        public ActionResult Delete(int id)
        {
            user user = q.users.Find(id);
            if (user == null)
            {
                return HttpNotFound();
            }
            return View(user);
        }

        [ValidateAntiForgeryToken]
        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(int id)
        {
            user user = q.users.Find(id);
            q.users.Remove(user);
            q.SaveChanges();
            return RedirectToAction("Users");
        }
        public ActionResult Courses()
        {
            // Only courses typed "Short" are listed, which is why the create and edit actions
            // force that type.
            var courses = from course in q.courses where course.type.Equals("Short") select course;
            ViewData["Courses"] = courses.ToList();
            return View();
        }
        public JsonResult checkCourseNameExists(string courseName)
        {
            // Same availability check as checkMailExists: true means no course has this name.
            return Json(!q.courses.Any(cours => cours.courseName == courseName), JsonRequestBehavior.AllowGet);
        }
        public ActionResult CreateCourse()
        {
            return View();
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult CreateCourse(cours course)
        {
            if (ModelState.IsValid)
            {
                // Forces the type so the new course appears in the Courses list.
                course.type = "Short";
                q.courses.Add(course);
                q.SaveChanges();
            }
            return RedirectToAction("Courses", "Admin");
        }
        public ActionResult EditCourse(int id)
        {
            cours course = q.courses.Find(id);
            if (course == null)
            {
                return HttpNotFound();
            }
            return View(course);
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult EditCourse(cours course)
        {
            if (ModelState.IsValid)
            {
                // The type is set again so an edited course keeps its "Short" type and stays
                // listed.
                course.type = "Short";
                q.Entry(course).State = System.Data.Entity.EntityState.Modified;
                q.SaveChanges();
                return RedirectToAction("Courses", "Admin");
            }
            return View(course);
        }
        public ActionResult AddQuestion(int id)
        {
            ViewBag.CourseId = id;
            return View();
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AddQuestion(question ques)
        {
            if (ModelState.IsValid)
            {
                string role = Request["role"] ;
                // The course id comes from the "course" form field, and int.Parse throws if the
                // field is missing or not numeric.
                ques.courseId = int.Parse(Request["course"]);
                ques.correctAnswer = role;
                // correctAnswer keeps the chosen option label, and answer gets that option's text.
                // For example, role "Beta" stores ques.beta. Any other value, including null,
                // falls through to delta.
                if(role == "Alpha")
                {
                    ques.answer = ques.alpha;
                }
                else if (role == "Beta")
                {
                    ques.answer = ques.beta;
                }
                else if (role == "Charlie")
                {
                    ques.answer = ques.charlie;
                }
                else
                {
                    ques.answer = ques.delta;
                }
                q.questions.Add(ques);
                q.SaveChanges();
                return RedirectToAction("Courses", "Admin");
            }
            // On validation failure the view is returned without a model.
            return View();
        }
        public ActionResult HandleQueries()
        {
            // isEntertained 0 marks a query not yet answered; SendMail sets it to 1.
            var results = from c in q.feedbacks where c.isEntertained.Equals(0) select c;
            ViewData["feedback"] = results.ToList();
            return View();
        }
        public ActionResult Reply()
        {
            return View();
        }
        [HttpPost]
        public ActionResult SendMail()
        {
            // The "cafeId" form field carries the feedback id; int.Parse throws if it is absent.
            int feedbackId = int.Parse(Request["cafeId"]);
            var queries = from feed in q.feedbacks where feed.Id.Equals(feedbackId) select feed;
            feedback query = queries.FirstOrDefault();
            if (query == null)
            {
                return HttpNotFound();
            }
            string to = query.email;
            string email = "quiz.admin@mail.example";
            string sub = Request["Subject"];
            string message = Request["Message"];

            MailMessage mail = new MailMessage(email, to);
            // If Send throws, the exception propagates and the flag is never set, so the query
            // stays in the pending list. The finally block still disposes the message.
            try
            {
                mail.Subject = sub;
                mail.Body = message;
                mail.IsBodyHtml = false;
                // With no host given, SmtpClient takes its host from application configuration.
                // Port 587 with SSL enabled is set below.
                SmtpClient smtp = new SmtpClient();
                smtp.EnableSsl = true;
                System.Net.NetworkCredential networkCredential = new System.Net.NetworkCredential("quiz.admin@mail.example", "<SMTP_PASSWORD>");
                smtp.Credentials = networkCredential;
                smtp.Port = 587;
                smtp.Send(mail);
                query.isEntertained = 1;
                q.Entry(query).State = System.Data.Entity.EntityState.Modified;
                q.SaveChanges();
                ViewBag.Message = "Email Sent";
            }
            finally
            {
                if (mail != null)
                {
                    mail.Dispose();
                }
            }
            return RedirectToAction("HandleQueries", "Admin");
        }
        public ActionResult logout()
        {
            // Only the login key is removed, so the admin check fails on the next request, but
            // fullname remains in the session.
            Session.Remove("login");
            return RedirectToAction("Index", "Home");
        }
    }
}
