namespace QuizTestingSystem.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// The true false.
    /// </summary>
    public class TrueFalse
    {     
        /// <summary>
        /// Gets or sets a Id.
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets a questionId.
        /// </summary>
        public Nullable<int> questionId { get; set; }

        /// <summary>
        /// Gets or sets a answer.
        /// </summary>
        public string answer { get; set; }

        /// <summary>
        /// Gets or sets a question.
        /// </summary>
        [Required]
         public string question { get; set; }

        /// <summary>
        /// Gets or sets a marks.
        /// </summary>
        [RegularExpression("([1-9][0-9]*)", ErrorMessage = "Invalid")]
        public Nullable<int> marks { get; set; }

        /// <summary>
        /// Gets or sets a RegQuestion.
        /// </summary>
        public virtual RegQuestion RegQuestion { get; set; }
        }
}
