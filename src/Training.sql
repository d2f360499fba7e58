-- Training add-in: courses, course enrollments (TRAIHIST), the course grid view and the add-in's texts.

CREATE TABLE COURSE (
    Id INT PRIMARY KEY,
    Name TEXT NOT NULL,
    Type TEXT,
    Cost DECIMAL,
    CourseStartDate DATETIME,
    ScheduleComment TEXT,
    Description TEXT,
    InstructorName TEXT,
    LocationId INT REFERENCES LOCATION(LocationId),
    ContactName TEXT,
    ContactPhone TEXT,
    ContactPhoneExtension TEXT,
    ContactFax TEXT
);

CREATE TABLE TRAIHIST (
    Id INT PRIMARY KEY,
    CourseId INT NOT NULL REFERENCES COURSE(Id),
    UserId INT NOT NULL REFERENCES tiuser(UserId),
    CourseStartDate DATETIME,
    IsCompleted BOOLEAN NOT NULL DEFAULT 0
);

CREATE VIEW vCOURSE AS
SELECT c.Id AS ID, c.Name AS Name, c.Type AS Type, c.CourseStartDate AS CourseStartDate, c.Cost AS Cost,
       c.InstructorName AS InstructorName, l.Name AS Location
FROM COURSE c LEFT JOIN LOCATION l ON l.LocationId = c.LocationId;

INSERT INTO METADATA (Id, Text) VALUES
    (1364, 'Training'),
    (544, '&Training'),
    (2725, 'Courses'),
    (2747, 'Course'),
    (3256, 'A course with this name already exists.'),
    (3428, 'Course History'),
    (3455, 'Remove the enrollment in the course ''{0}''?'),
    (3456, 'Remove Course Enrollment'),
    (4813, 'Training base data: the courses users can be enrolled in.'),
    (3057, 'Select Courses to add, open or delete courses.'),
    (1882, '&Open'),
    (3852, '&Print Report...'),
    (3420, '&Email User'),
    (536, '&Search'),
    (534, '&Toolbars');
