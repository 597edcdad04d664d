namespace QuizTestingSystem.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.Web.Mvc;

    /// <summary>
    /// The cours.
    /// </summary>
    public class cours
    {
        /// <summary>
        /// Gets or sets a courseId.
        /// </summary>
        [Key]
        public int courseId { get; set; }

        /// <summary>
        /// Gets or sets a courseName.
        /// </summary>
        [Required]
        [Remote("checkCourseNameExists", "Admin", ErrorMessage = "Course already exist")]
        [Display(Name = "Course Name")]
        public string courseName { get; set; }

        /// <summary>
        /// Gets or sets a type.
        /// </summary>
        public string type { get; set; }
    }
}
