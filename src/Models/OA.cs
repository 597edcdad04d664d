namespace QuizTestingSystem.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Open-answer question row. It has no [Key]; Entity Framework's naming convention makes Id the
    /// key. Unlike FGE and TrueFalse it has no answer field, only a sideNote, and marks may be
    /// null.
    /// </summary>
    public class OA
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
        /// Gets or sets a question.
        /// </summary>
        public string question { get; set; }

        /// <summary>
        /// Gets or sets a sideNote.
        /// </summary>
        public string sideNote { get; set; }

        /// <summary>
        /// Gets or sets a marks.
        /// </summary>
        public Nullable<int> marks { get; set; }

        /// <summary>
        /// Gets or sets a RegQuestion.
        /// </summary>
        public virtual RegQuestion RegQuestion { get; set; }
    }
}
