namespace QuizTestingSystem.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// The user answer.
    /// </summary>
    public class UserAnswer
    {
        /// <summary>
        /// Gets or sets a Id.
        /// </summary>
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
        /// Gets or sets a resultId.
        /// </summary>
        public int resultId { get; set; }

        /// <summary>
        /// Gets or sets a RegQuestion.
        /// </summary>
        public virtual RegQuestion RegQuestion { get; set; }

        /// <summary>
        /// Gets or sets a Result.
        /// </summary>
        public virtual Result Result { get; set; }
    }
}
