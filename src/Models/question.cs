namespace QuizTestingSystem.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// The question.
    /// </summary>
    public class question
    {
        /// <summary>
        /// Gets or sets a questionId.
        /// </summary>
        [Key]
        public int questionId { get; set; }

        /// <summary>
        /// Gets or sets a alpha.
        /// </summary>
        [Display(Name = "Options")]
        [Required]
        public string alpha { get; set; }

        /// <summary>
        /// Gets or sets a beta.
        /// </summary>
        [Required]
        public string beta { get; set; }

        /// <summary>
        /// Gets or sets a charlie.
        /// </summary>
        [Required]
        public string charlie { get; set; }

        /// <summary>
        /// Gets or sets a delta.
        /// </summary>
        [Required]
        public string delta { get; set; }

        /// <summary>
        /// Gets or sets a correctAnswer.
        /// </summary>
        [Required]
        [Display(Name = "Correct Answer")]
        public string correctAnswer { get; set; }

        /// <summary>
        /// Gets or sets a courseId.
        /// </summary>
        public Nullable<int> courseId { get; set; }

        /// <summary>
        /// Gets or sets a question1.
        /// </summary>
        [Required]
        [Display(Name = "Question")]
        public string question1 { get; set; }

        /// <summary>
        /// Gets or sets a answer.
        /// </summary>
        public string answer { get; set; }

        /// <summary>
        /// Gets or sets a marks.
        /// </summary>
        [Required]
        [Display(Name = "Marks")]
        public Nullable<int> marks { get; set; }

        /// <summary>
        /// Gets or sets a cours.
        /// </summary>
        public virtual cours cours { get; set; }
    }
}
