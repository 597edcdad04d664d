namespace QuizTestingSystem.Models
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Mvc;

    /// <summary>
    /// The reg course.
    /// </summary>
    public class RegCourse
    {
        /// <summary>
        /// Gets or sets a Id.
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets a name.
        /// </summary>
        [Required]
        [Remote("checkCourseNameExists", "Teacher", ErrorMessage = "Course already exist")]
        [Display(Name = "Course Name")]
        public string name { get; set; }

        /// <summary>
        /// Gets or sets a type.
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// Gets or sets a instructorId.
        /// </summary>
        public int instructorId { get; set; }

        /// <summary>
        /// Gets or sets a Quizs.
        /// </summary>
        public virtual ICollection<Quiz> Quizs { get; set; }

        /// <summary>
        /// Gets or sets a user.
        /// </summary>
        public virtual user user { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RegCourse"/> class.
        /// </summary>
        public RegCourse()
        {
            // A new course starts with an empty, non-null quiz set, so quizzes can be attached
            // right away. Duplicates of the same instance are ignored.
            this.Quizs = new HashSet<Quiz>();
        }
    }
}
