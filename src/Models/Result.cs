namespace QuizTestingSystem.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// One student's attempt at a quiz. Its UserAnswers hang off it through resultId. The pattern
    /// on total matches only whole numbers from 1 up; obtained also takes 0, a zero score.
    /// </summary>
    public class Result
    {
        /// <summary>
        /// Gets or sets a Id.
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets a userId.
        /// </summary>
        public Nullable<int> userId { get; set; }

        /// <summary>
        /// Gets or sets a quizId.
        /// </summary>
        public Nullable<int> quizId { get; set; }

        /// <summary>
        /// Gets or sets a total.
        /// </summary>
        [RegularExpression("([1-9][0-9]*)", ErrorMessage = "Invalid")]
        public Nullable<int> total { get; set; }

        /// <summary>
        /// Gets or sets a obtained.
        /// </summary>
        [RegularExpression("(0|[1-9][0-9]*)", ErrorMessage = "Invalid")]
        public int obtained { get; set; }

        /// <summary>
        /// Gets or sets a Quiz.
        /// </summary>
        public virtual Quiz Quiz { get; set; }

        /// <summary>
        /// Gets or sets a user.
        /// </summary>
        public virtual user user { get; set; }

        /// <summary>
        /// Gets or sets a UserAnswers.
        /// </summary>
        public virtual ICollection<UserAnswer> UserAnswers { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Result"/> class.
        /// </summary>
        public Result()
        {
            // The answer set starts empty, so answers can be added before the result is saved. The
            // same answer instance is kept only once.
            this.UserAnswers = new HashSet<UserAnswer>();
        }
    }
}
