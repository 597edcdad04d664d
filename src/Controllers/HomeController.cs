/*
 * Serves the public side of the quiz site: the course list, sign-in that sends each user to a
 * controller chosen by user type, password reset and outsider sign-up with an emailed numeric
 * password, feedback, and a sample quiz. Quiz and SampleQuizResult share state through the
 * session. Quiz stores the course's questions there, and SampleQuizResult scores the posted form
 * against that stored list, so it only gives a real result after a Quiz call in the same session.
 * Most outcomes are reported by putting a modal-opening script string in TempData and redirecting
 * to Index. Both email flows take their password from NextSecureNumber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Web;
using System.Web.Mvc;
using System.Dynamic;
using QuizTestingSystem.Models;
using System.Net;

namespace QuizTestingSystem.Controllers
{
    public class HomeController : Controller
    {
        // GET: Home

        private QuizlyEntities1 q = new QuizlyEntities1();
        /// <summary>
        /// The getter returns a new empty list when the session holds none. In that case
        /// SampleQuizResult reports a score of 0 and no wrong answers.
        /// </summary>
        private List<question> ques { get { return Session["ques"] as List<question> ?? new List<question>(); } set { Session["ques"] = value; } }
        public ActionResult Index()
        {
            ViewData["Courses"] = q.courses.ToList();
            return View();
        }
        [HttpGet]
        public ActionResult ForgetPassword()
        {
            // TempData survives the redirect, so Index receives the script that opens the reset
            // modal on load.
            TempData["forgetPassword"] = "<script> $(window).on('load', function(){ $('#myModal9').modal('show'); });</script>";
            return RedirectToAction("Index", "Home");
        }
        [HttpPost]
        public ActionResult ForgetPass()
        {
            var username = Request["uname"];
            // An unknown username falls through to the noRecord branch, and no email is sent.
            var matches = q.users.Where(u => u.username.Equals(username));
            var user = matches.FirstOrDefault();
            if (user != null)
            {
                int password = NextSecureNumber();
                string recipient = user.email;

                string from, to, subject, body;
                from = "noreply@quiz.example";
                to = recipient;
                subject = Request["Recover Account"];
                body = "Your new password: " + password;
                MailMessage message = new MailMessage(from, to);
                try
                {
                    message.Subject = subject;
                    message.Body = body;
                    message.IsBodyHtml = false;
                    SmtpClient smtp = new SmtpClient();
                    smtp.EnableSsl = true;
                    NetworkCredential networkcredentials = new NetworkCredential("noreply@quiz.example", "SMTP_PASSWORD");
                    smtp.Credentials = networkcredentials;
                    smtp.Port = 587;
                    // The new password is stored only after Send returns. If Send throws, finally
                    // disposes the message, the exception propagates, and the old password stays
                    // in place.
                    smtp.Send(message);
                    user.password = password.ToString();
                    q.Entry(user).State = System.Data.Entity.EntityState.Modified;
                    q.SaveChanges();
                }
                finally { if (message != null) message.Dispose(); }

                TempData["EmailSent"] = "<script> $(window).on('load', function(){ $('#myModal11').modal('show'); });</script>";
                return RedirectToAction("Index", "Home");
            }
            else
            {
                TempData["noRecord"] = "<script> $(window).on('load', function(){ $('#myModal10').modal('show'); });</script>";
                return RedirectToAction("Index", "Home");
            }
        }
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult Feedback(feedback feedback)
        {

            if (ModelState.IsValid)
            {
                q.feedbacks.Add(feedback);
                q.SaveChanges();
            }
            return RedirectToAction("Index", "Home");
        }
        public ActionResult Quiz(int id)
        {
            // FirstOrDefault gives null for an unknown id, and that null is what goes into
            // ViewData.
            var course = q.courses.Where(c => c.courseId.Equals(id)).FirstOrDefault();
            ViewData["Course"] = course;

            var questions = q.questions.Where(question => question.courseId == id).ToList();
            // This list replaces any previous quiz in the session, so later grading uses the most
            // recently opened course.
            ques = questions;

            return View(questions);
        }

        public ActionResult SampleQuizResult(FormCollection myform)
        {
            int score = 0;
            List<question> wrongAnswers = new List<question>();
            foreach (var question in ques)
            {
                // Each answer is read from the form field named by the question id. A missing
                // field yields null, which counts as wrong unless correctAnswer is also null.
                var answer = myform[question.questionId.ToString()];
                if (answer != question.correctAnswer)
                {
                    wrongAnswers.Add(question);
                }
                else
                {
                    // For example, with 5 stored questions and 3 matching answers, score becomes 3
                    // and the view receives the 2 missed questions.
                    score += 1;
                }
            }
            ViewBag.score = score;
            return View(wrongAnswers);
        }

        public ActionResult SignIn()
        {
      
            return View();
        }
        [HttpPost]
        public ActionResult RedirectToAccount()
        {

            var username = Request["uname"];
            var password = Request["psw"];
            // Both username and password must match one row. Otherwise user is null and the
            // invalid-login modal is shown.
            var user = q.users.Where(users => (users.username.Equals(username)) & (users.password.Equals(password))).FirstOrDefault();
            if (user == null)
            {
                TempData["invalid"] = "<script> $(window).on('load',function() { $('#myModal7').modal('show'); }); </script>";
                return RedirectToAction("Index", "Home");
            }
            // An existing session login wins. The user goes back to Index and the stored userId is
            // not replaced.
            if (Session["login"] != null)
            {
                return RedirectToAction("Index", "Home");
            }
            Session["login"] = user.userId;
            // A usertype other than Student, Admin or Teacher is sent to the Outsider controller.
            if (user.usertype.Equals("Student"))
            {
                return RedirectToAction("Login", "Students");
            }
            else if (user.usertype.Equals("Admin"))
            {
                return RedirectToAction("Login", "Admin");
            }
            else if (user.usertype.Equals("Teacher"))
            {
                return RedirectToAction("Login", "Teacher");
            }
            else
            {
                return RedirectToAction("Login", "Outsider");
            }
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult OutsiderSubs(user user)
        {

            // The type is overwritten whatever the form posted, so this path only creates Outsider
            // accounts.
            user.usertype = "Outsider";
            int password = NextSecureNumber();

            string recipient = user.email;
            string from, to, sub, body;
            from = "noreply@quiz.example";
            to = recipient;
            sub = "Free Subscription!";
            body = "Your Password: " + password;
            MailMessage message = new MailMessage(from, to);
            try
            {

                message.Subject = sub;
                message.Body = body;
                message.IsBodyHtml = false;
                SmtpClient smtp = new SmtpClient();
                smtp.EnableSsl = true;
                NetworkCredential networkcredentials = new NetworkCredential("noreply@quiz.example", "SMTP_PASSWORD");
                smtp.Credentials = networkcredentials;
                smtp.Port = 587;
                user.password = password.ToString();
                user.fullname = "nill";
                user.contactno = "nill";
                user.address = "nill";
                q.users.Add(user);

                try
                {
                    // Saving comes before sending, so a validation failure sends no mail. If Send
                    // throws after the save, the account exists but no password was delivered.
                    q.SaveChanges();
                    smtp.Send(message);
                }
                catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
                {
                    // Each failing property and its message is written straight to the response,
                    // and an empty result ends the request without a redirect.
                    foreach (var validationErrors in dbEx.EntityValidationErrors)
                    {
                        foreach (var validationError in validationErrors.ValidationErrors)
                        {
                            Response.Write("Property: " + validationError.PropertyName + " Error: " + validationError.ErrorMessage);
                        }
                    }
                    return new EmptyResult();
                }
            }
            finally { if (message != null) message.Dispose(); }

            TempData["EmailSent"] = "<script> $(window).on('load', function(){ $('#myModal11').modal('show'); });</script>";
            return RedirectToAction("Index", "Home");
        }

        private static int NextSecureNumber()
        {
            byte[] bytes = new byte[4];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            // Masking clears the sign bit, so the result lies in 0 to int.MaxValue. For example,
            // bytes reading as -5 (0xFFFFFFFB) become 0x7FFFFFFB, which is 2147483643.
            return BitConverter.ToInt32(bytes, 0) & int.MaxValue;
        }
    }
}
