namespace QuizTestingSystem.Models
{
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// The feedback.
    /// </summary>
    public class feedback
    {
        /// <summary>
        /// Gets or sets a Id.
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets a email.
        /// </summary>
        public string email { get; set; }

        /// <summary>
        /// Gets or sets a query.
        /// </summary>
        public string query { get; set; }

        /// <summary>
        /// Gets or sets a isEntertained.
        /// </summary>
        public int isEntertained { get; set; }
    }
}
