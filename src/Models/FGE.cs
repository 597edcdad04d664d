namespace QuizTestingSystem.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// The fge.
    /// </summary>
    public class FGE
    {
        /// <summary>
        ///  Gets or sets a Id.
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
        public string question { get; set; }

        /// <summary>
        /// Gets or sets a marks.
        /// </summary>
        public Nullable<int> marks { get; set; }

        /// <summary>
        /// Gets or sets a answer.
        /// </summary>
        public string answer { get; set; }

        /// <summary>
        /// Gets or sets a RegQuestion.
        /// </summary>
        public virtual RegQuestion RegQuestion { get; set; }
    }
}
