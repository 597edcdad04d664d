namespace QuizTestingSystem.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.Web.Mvc;

    /// <summary>
    /// The user.
    /// </summary>
    public class user
    {
        /// <summary>
        /// Gets or sets a userId.
        /// </summary>
        [Key]
        public int userId { get; set; }

        /// <summary>
        /// Gets or sets a username.
        /// </summary>
        [Required]
        [Remote("checkMailExists", "Admin", ErrorMessage = "Username already exist")]
        public string username { get; set; }

        /// <summary>
        /// Gets or sets a password.
        /// </summary>
        public string password { get; set; }

        /// <summary>
        /// Gets or sets a fullname.
        /// </summary>
        public string fullname { get; set; }

        /// <summary>
        /// Gets or sets a email.
        /// </summary>
        public string email { get; set; }

        /// <summary>
        /// Gets or sets a usertype.
        /// </summary>
        public string usertype { get; set; }

        /// <summary>
        /// Gets or sets a contactno.
        /// </summary>
        public string contactno { get; set; }

        /// <summary>
        /// Gets or sets a address.
        /// </summary>
        public string address { get; set; }
    }
}
