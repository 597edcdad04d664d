namespace QuizTestingSystem.Models
{
    /// <summary>
    /// A course with its instructor's name, as StudentsController.Quizzes lists it; not an entity.
    /// </summary>
    public class course_quiz
    {
        /// <summary>
        /// Gets or sets a userId.
        /// </summary>
        public int userId { get; set; }

        /// <summary>
        /// Gets or sets a courseId.
        /// </summary>
        public int courseId { get; set; }

        /// <summary>
        /// Gets or sets a courseName.
        /// </summary>
        public string courseName { get; set; }

        /// <summary>
        /// Gets or sets a instructorName.
        /// </summary>
        public string instructorName { get; set; }

        /// <summary>
        /// Gets or sets a type.
        /// </summary>
        public string type { get; set; }
    }
}
