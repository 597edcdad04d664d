namespace QuizTestingSystem.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// The quiz.
    /// </summary>
    public class Quiz
    {
        /// <summary>
        /// Gets or sets a Id.
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets a courseId.
        /// </summary>
        public Nullable<int> courseId { get; set; }

        /// <summary>
        /// Gets or sets a title.
        /// </summary>
        [Required]
        public string title { get; set; }

        /// <summary>
        /// Gets or sets a date.
        /// </summary>
        public Nullable<System.DateTime> date { get; set; }

        /// <summary>
        /// Gets or sets a done.
        /// </summary>
        public int done { get; set; }

        /// <summary>
        /// Gets or sets a time1.
        /// </summary>
        [Required]
        [RegularExpression("([1-9][0-9]*)", ErrorMessage = "Invalid")]
        public Nullable<int> time1 { get; set; }

        /// <summary>
        /// Gets or sets a RegCourse.
        /// </summary>
        public virtual RegCourse RegCourse { get; set; }

        /// <summary>
        /// Gets or sets a RegQuestions.
        /// </summary>
        public virtual ICollection<RegQuestion> RegQuestions { get; set; }

        /// <summary>
        /// Gets or sets a Results.
        /// </summary>
        public virtual ICollection<Result> Results { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Quiz"/> class.
        /// </summary>
        public Quiz()
        {
            // Start both collections empty so new questions or results can be added before the
            // quiz is saved, without null checks.
            this.RegQuestions = new HashSet<RegQuestion>();
            // HashSet keeps one copy per instance. These entities do not override equality, so
            // adding the same Result object twice stores it once, while two separate objects with
            // equal values both stay.
            this.Results = new HashSet<Result>();
        }
    }
}
