namespace QuizTestingSystem.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// The mc.
    /// </summary>
    public class MC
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
        /// Gets or sets a question.
        /// </summary>
        [Required]
        public string question { get; set; }

        /// <summary>
        /// Gets or sets a alpha.
        /// </summary>
        [Required]
        public string alpha { get; set; }

        /// <summary>
        /// Gets or sets a bravo.
        /// </summary>
        [Required]
        public string bravo { get; set; }

        /// <summary>
        /// Gets or sets a charlie.
        /// </summary>
        [Required]
        public string charlie { get; set; }

        /// <summary>
        /// Gets or sets a possibleAnswers.
        /// </summary>
        public Nullable<int> possibleAnswers { get; set; }

        /// <summary>
        /// Gets or sets a right1.
        /// </summary>
        [Required]
        public string right1 { get; set; }

        /// <summary>
        /// Gets or sets a right2.
        /// </summary>
        public string right2 { get; set; }

        /// <summary>
        /// Gets or sets a marks.
        /// </summary>
        [Required]
        public Nullable<int> marks { get; set; }

        /// <summary>
        /// Gets or sets a delta.
        /// </summary>
        [Required]
        public string delta { get; set; }

        /// <summary>
        /// Gets or sets a RegQuestion.
        /// </summary>
        public virtual RegQuestion RegQuestion { get; set; }
    }
}
