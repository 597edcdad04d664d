namespace QuizTestingSystem.Models
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// The reg question.
    /// </summary>
    public class RegQuestion
    {
        /// <summary>
        /// Gets or sets a Id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets a quizId.
        /// </summary>
        public int quizId { get; set; }

        /// <summary>
        /// Gets or sets a type.
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// Gets or sets a isAssigned.
        /// </summary>
        public int isAssigned { get; set; }

        /// <summary>
        /// Gets or sets a FGEs.
        /// </summary>
        public virtual ICollection<FGE> FGEs { get; set; }

        /// <summary>
        /// Gets or sets a MCs.
        /// </summary>
        public virtual ICollection<MC> MCs { get; set; }

        /// <summary>
        /// Gets or sets a OAs.
        /// </summary>
        public virtual ICollection<OA> OAs { get; set; }

        /// <summary>
        /// Gets or sets a Quiz.
        /// </summary>
        public virtual Quiz Quiz { get; set; }

        /// <summary>
        /// Gets or sets a TrueFalses.
        /// </summary>
        public virtual ICollection<TrueFalse> TrueFalses { get; set; }

        /// <summary>
        /// Gets or sets a UserAnswers.
        /// </summary>
        public virtual ICollection<UserAnswer> UserAnswers { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RegQuestion"/> class.
        /// </summary>
        public RegQuestion()
        {
            // All five child collections start empty and non-null, whatever the type string holds.
            // Code can add FGE, MC, OA or TrueFalse rows, or user answers, without null checks.
            // Nothing here ties type to which collection is filled, so one question may hold rows
            // of several kinds. A HashSet drops only repeated instances, not rows with equal
            // values.
            this.FGEs = new HashSet<FGE>();
            this.MCs = new HashSet<MC>();
            this.OAs = new HashSet<OA>();
            this.TrueFalses = new HashSet<TrueFalse>();
            this.UserAnswers = new HashSet<UserAnswer>();
        }
    }
}
