/*
 * Test helper modelling one browser: each instance has its own HttpClient and cookie container, so
 * separate instances are separate sessions. Every request passes through Read, which records the
 * body, the final path after redirects and the status, then fails the test on a non-success
 * status. Post reuses the anti-forgery token of the last page, so callers load a form before
 * posting it. The static helpers use QUIZ_ROOT to reach the database file and the delivered mail
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuizTestingSystem.Tests
{
    /// <summary>One browser on the running site: its own cookies, and the page it is on.</summary>
    public class Site
    {
        /// <summary>
        /// Set by the environment; Mail and Sql build their paths from it.
        /// </summary>
        static readonly string Root = Environment.GetEnvironmentVariable("QUIZ_ROOT");
        readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };

        public string Page { get; private set; }

        public string Path { get; private set; }

        public HttpStatusCode Status { get; private set; }

        /// <summary>
        /// The "N" format is 32 hex digits without dashes, and only the first eight are kept.
        /// </summary>
        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        public string Get(string path) => Read(http.GetAsync(path).Result);

        /// <summary>Posts name/value pairs, with the anti-forgery token of the page it is on.</summary>
        public string Post(string path, params string[] pairs)
        {
            var form = new List<KeyValuePair<string, string>>();
            // Page is null before the first request, so ?? "" lets a Post run with no token.
            var token = Regex.Match(Page ?? "", "__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"");
            if (token.Success)
                form.Add(new KeyValuePair<string, string>("__RequestVerificationToken", token.Groups[1].Value));
            // Pairs alternate name then value, so their count must be even; a repeated name sends
            // that field twice.
            for (int i = 0; i < pairs.Length; i += 2)
                form.Add(new KeyValuePair<string, string>(pairs[i], pairs[i + 1]));
            return Read(http.PostAsync(path, new FormUrlEncodedContent(form)).Result);
        }

        /// <summary>
        /// Posts the home sign-in form and returns the page the server redirects to.
        /// </summary>
        public string SignIn(string username, string password) => Post("Home/RedirectToAccount", "uname", username, "psw", password);

        /// <summary>Signs in as the seeded admin and creates a user; returns its username.</summary>
        public static string CreateUser(string usertype, string password, string email = "someone@quiz.example")
        {
            var admin = new Site();
            admin.SignIn("admin", "admin123");
            admin.Get("Admin/Create");
            var name = Unique("u");
            admin.Post("Admin/Create", "username", name, "password", password, "fullname", "Full " + name, "email", email,
                "usertype", usertype, "contactno", "123", "address", "Street");
            return name;
        }

        /// <summary>The messages the mail stand-in stored for an address, oldest first.</summary>
        public static string[] Mail(string to) => Directory.GetFiles(System.IO.Path.Combine(Root, "mail", "new"))
            .OrderBy(File.GetLastWriteTimeUtc).Select(File.ReadAllText).Where(m => m.Contains("To: " + to)).ToArray();

        public static string Sql(string query)
        {
            // The query goes inside double quotes on the command line, so it must not contain any
            // itself; the output is trimmed to one bare value.
            var info = new ProcessStartInfo("sqlite3", $"\"{Root}/src/App_Data/quizly.db\" \"{query}\"") { RedirectStandardOutput = true, UseShellExecute = false };
            using (var process = Process.Start(info))
                return process.StandardOutput.ReadToEnd().Trim();
        }

        string Read(HttpResponseMessage response)
        {
            Page = response.Content.ReadAsStringAsync().Result;
            // HttpClient follows redirects, so the request URI here is the final one and Path
            // shows where the server sent the browser.
            Path = response.RequestMessage.RequestUri.AbsolutePath;
            Status = response.StatusCode;
            // Page, Path and Status are set before this check, so callers can still inspect them
            // after a failure throws.
            Assert.True(response.IsSuccessStatusCode, Path + ": " + Page);
            return Page;
        }
    }
}
