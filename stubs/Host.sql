-- Stand-in for the client program's own tables, with a few seed rows.
CREATE TABLE METADATA (Id INT PRIMARY KEY, Text TEXT NOT NULL);

CREATE TABLE tiuser (
    UserId INT PRIMARY KEY,
    FullName TEXT NOT NULL,
    Email TEXT,
    LanguageID INT,
    Password TEXT,
    PASSWORDFLAGS INT,
    SelfServiceAccess BOOLEAN,
    SessionID TEXT,
    SID TEXT);

CREATE TABLE LOCATION (LocationId INT PRIMARY KEY, Name TEXT NOT NULL);

-- Operations: the names of the operations granted to a technician who is not an administrator.
CREATE TABLE TECHNICIAN (TechnicianId INT PRIMARY KEY, Name TEXT NOT NULL UNIQUE, IsAdministrator BOOLEAN NOT NULL, Operations TEXT);

INSERT INTO tiuser (UserId, FullName, Email, LanguageID, Password, PASSWORDFLAGS, SelfServiceAccess, SessionID, SID) VALUES
    (1, 'Ada Brown', 'ada.brown@example.com', 1, 'x', 0, 1, NULL, 'S-1-1'),
    (2, 'Carl Dunn', 'carl.dunn@example.com', 1, 'x', 0, 1, NULL, 'S-1-2'),
    (3, 'Eve Foster', NULL, 1, 'x', 0, 0, NULL, 'S-1-3'),
    (4, 'Gus Hale', 'gus.hale@example.com', 1, 'x', 0, 1, NULL, 'S-1-4');

INSERT INTO LOCATION (LocationId, Name) VALUES (1, 'Head Office'), (2, 'Branch Office');

INSERT INTO TECHNICIAN (TechnicianId, Name, IsAdministrator, Operations) VALUES
    (1, 'admin', 1, ''),
    (2, 'helpdesk', 0, 'ViewTraining,ModifyTraining'),
    (3, 'guest', 0, '');

INSERT INTO METADATA (Id, Text) VALUES
    (90001, 'Administration'),
    (90010, 'The {0} ''{1}'' is no longer in the list.'),
    (90020, 'Item In Use'),
    (90021, 'This item is in use and cannot be deleted.'),
    (90030, 'Base Data'),
    (90031, 'Users'),
    (90032, 'Base data are the lists that the rest of the program chooses from.');
