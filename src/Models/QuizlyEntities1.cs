/*
 * Entity Framework context with a DbSet for each model type, from courses and quizzes to question
 * kinds, answers, results and users.
 */
namespace QuizTestingSystem.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    public class QuizlyEntities1 : DbContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework read the connection string with this key from
        /// the app config, and fail if it is absent.
        /// </summary>
        public QuizlyEntities1()
            : base("name=QuizlyEntities1")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The model must come from the mapping metadata that connection string names; building
            // it from these classes by convention throws here instead.
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<cours> courses { get; set; }

        public virtual DbSet<feedback> feedbacks { get; set; }

        public virtual DbSet<FGE> FGEs { get; set; }

        public virtual DbSet<MC> MCs { get; set; }

        public virtual DbSet<OA> OAs { get; set; }

        public virtual DbSet<question> questions { get; set; }

        public virtual DbSet<Quiz> Quizs { get; set; }

        public virtual DbSet<RegCourse> RegCourses { get; set; }

        public virtual DbSet<RegQuestion> RegQuestions { get; set; }

        public virtual DbSet<Result> Results { get; set; }

        public virtual DbSet<TrueFalse> TrueFalses { get; set; }

        public virtual DbSet<UserAnswer> UserAnswers { get; set; }

        public virtual DbSet<user> users { get; set; }
    }
}
