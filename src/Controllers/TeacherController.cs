/*
 * Serves the teacher area, gated on a "login" session value that holds a user id. Login looks that
 * user up in the entity context, stores their full name in the session and redirects to Index,
 * which shows that name. logout removes only the "login" key, so the stored name stays in the
 * session.
 */
using System.Linq;
using System.Web.Mvc;
using QuizTestingSystem.Models;

namespace QuizTestingSystem.Controllers
{
    public class TeacherController : Controller
    {
        /// <summary>
        /// Backed by the session rather than a field, so the name follows the signed-in browser and
        /// a new controller instance per request still sees it.
        /// </summary>
        string fullname { get { return (string)Session["fullname"]; } set { Session["fullname"] = value; } }

        QuizlyEntities1 q = new QuizlyEntities1();

        public ActionResult Login()
        {
            if (Session["login"] == null)
            {
                return RedirectToAction("Index", "Home");
            }
            int userId = (int)Session["login"];
            user logged = (from users in q.users where users.userId.Equals(userId) select users).FirstOrDefault();
            fullname = logged.fullname;
            return RedirectToAction("Index", "Teacher");
        }
        public ActionResult Index()
        {
            if (Session["login"] == null)
            {
                return RedirectToAction("Index", "Home");
            }
            ViewBag.name = fullname;
            return View();
        }
        public JsonResult checkCourseNameExists(string name)
        {
            // Returns true only when no registered course has exactly this name, so "valid" means
            // free: "Algebra" gives false and "Geometry" gives true.
            return Json(!q.RegCourses.Any(course => course.name == name), JsonRequestBehavior.AllowGet);
        }
        public ActionResult logout()
        {
            Session.Remove("login");
            return RedirectToAction("Index", "Home");
        }
    }
}
