-- SQLite tables behind Models/Quizly.ssdl, with the seed rows. The start and test commands make App_Data/quizly.db from it.
CREATE TABLE courses (
  courseId INTEGER PRIMARY KEY AUTOINCREMENT,
  courseName TEXT,
  type TEXT
);
CREATE TABLE feedbacks (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  email TEXT,
  query TEXT,
  isEntertained INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE FGEs (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  questionId INTEGER,
  question TEXT,
  marks INTEGER,
  answer TEXT
);
CREATE TABLE MCs (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  questionId INTEGER,
  question TEXT,
  alpha TEXT,
  bravo TEXT,
  charlie TEXT,
  possibleAnswers INTEGER,
  right1 TEXT,
  right2 TEXT,
  marks INTEGER,
  delta TEXT
);
CREATE TABLE OAs (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  questionId INTEGER,
  question TEXT,
  sideNote TEXT,
  marks INTEGER
);
CREATE TABLE questions (
  questionId INTEGER PRIMARY KEY AUTOINCREMENT,
  alpha TEXT,
  beta TEXT,
  charlie TEXT,
  delta TEXT,
  correctAnswer TEXT,
  courseId INTEGER,
  question1 TEXT,
  answer TEXT,
  marks INTEGER
);
CREATE TABLE Quizs (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  courseId INTEGER,
  title TEXT,
  date DATETIME,
  done INTEGER NOT NULL DEFAULT 0,
  time1 INTEGER
);
CREATE TABLE RegCourses (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  name TEXT,
  type TEXT,
  instructorId INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE RegQuestions (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  quizId INTEGER NOT NULL DEFAULT 0,
  type TEXT,
  isAssigned INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE Results (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  userId INTEGER,
  quizId INTEGER,
  total INTEGER,
  obtained INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE TrueFalses (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  questionId INTEGER,
  answer TEXT,
  question TEXT,
  marks INTEGER
);
CREATE TABLE UserAnswers (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  questionId INTEGER,
  answer TEXT,
  resultId INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE users (
  userId INTEGER PRIMARY KEY AUTOINCREMENT,
  username TEXT,
  password TEXT,
  fullname TEXT,
  email TEXT,
  usertype TEXT,
  contactno TEXT,
  address TEXT
);

INSERT INTO users (userId, username, password, fullname, email, usertype, contactno, address) VALUES
  (1, 'admin', 'admin123', 'Site Admin', 'admin@quiz.example', 'Admin', '0000', 'Office'),
  (2, 'teacher', 'teacher123', 'Tina Teacher', 'teacher@quiz.example', 'Teacher', '0001', 'Office'),
  (3, 'student', 'student123', 'Sam Student', 'student@quiz.example', 'Student', '0002', 'Campus'),
  (4, 'outsider', 'outsider123', 'Olly Outsider', 'outsider@quiz.example', 'Outsider', '0003', 'Town');
INSERT INTO courses (courseId, courseName, type) VALUES (1, 'General Knowledge', 'Short');
INSERT INTO RegCourses (Id, name, type, instructorId) VALUES (1, 'Algebra', 'Regular', 2), (2, 'History', 'Regular', 2);
INSERT INTO Quizs (Id, courseId, title, date, done, time1) VALUES
  (1, 1, 'Algebra Quiz 1', '2026-12-01 09:00:00', 0, 30), (2, 2, 'History Quiz 1', '2026-12-01 09:00:00', 0, 20);
INSERT INTO RegQuestions (Id, quizId, type, isAssigned) VALUES (1, 1, 'MC', 1), (2, 1, 'MC', 1), (3, 1, 'OA', 1), (4, 1, 'TrueFalse', 1), (5, 2, 'TrueFalse', 1);
INSERT INTO MCs (questionId, question, alpha, bravo, charlie, delta, possibleAnswers, right1, right2, marks) VALUES
  (1, 'What is 2 + 3?', '4', '5', '6', '7', 1, 'bravo', NULL, 1),
  (2, 'Which are even?', '2', '3', '4', '5', 2, 'alpha', 'charlie', 2);
INSERT INTO OAs (questionId, question, sideNote, marks) VALUES (3, 'Explain what a variable is.', 'Two lines', 3);
INSERT INTO TrueFalses (questionId, answer, question, marks) VALUES
  (4, 'True', 'Zero is an integer.', 1), (5, 'False', 'Rome was built in a day.', 1);
