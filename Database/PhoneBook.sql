-- The phone book's database for PostgreSQL 15: the three tables, and the stored procedures that
-- SqlHelper calls, as functions of the same names. stubs/SqlServer calls each one by name with the
-- call's parameters by name, so every parameter has a default for those that SqlClient leaves out.
-- Load it into an empty database: psql -v ON_ERROR_STOP=1 <Database/PhoneBook.sql

-- Names match without regard to case, as under SQL Server's default collation.
CREATE EXTENSION citext;

-- The sort list that the providers build joins text with + as SQL Server does.
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

-- Tables: a group's children, its persons and their telephones go with it.
CREATE TABLE Groups (
    AutoId serial PRIMARY KEY,
    Name text NOT NULL,
    ParentGroup int REFERENCES Groups (AutoId) ON DELETE CASCADE
);

CREATE TABLE Persons (
    AutoId serial PRIMARY KEY,
    FName text NOT NULL,
    LName text NOT NULL,
    JobTitle text,
    BirthDate date NOT NULL,
    Address text,
    EMail text,
    GroupId int NOT NULL REFERENCES Groups (AutoId) ON DELETE CASCADE,
    Note text,
    Image bytea,
    CreatedDate timestamp NOT NULL DEFAULT now(),
    LastModifiedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE PersonTelephones (
    AutoId serial PRIMARY KEY,
    PersonId int NOT NULL REFERENCES Persons (AutoId) ON DELETE CASCADE,
    Number text NOT NULL,
    Tele_Type int,
    WorkExt int,
    CreatedDate timestamp NOT NULL DEFAULT now(),
    LastModifiedDate timestamp NOT NULL DEFAULT now()
);

-- The rows of GetPersonInfo and GetPersons, in the column order that the providers read.
CREATE VIEW PersonInfos AS
    SELECT p.AutoId, p.FName, p.LName, p.JobTitle, p.BirthDate, p.Address, p.EMail, p.Note, p.Image,
           p.CreatedDate, p.LastModifiedDate, p.GroupId, g.Name, g.ParentGroup
    FROM Persons p JOIN Groups g ON g.AutoId = p.GroupId;

CREATE VIEW PersonRows AS
    SELECT p.AutoId, p.FName, p.LName, p.JobTitle, p.BirthDate, p.EMail, p.GroupId, g.Name,
           g.ParentGroup, t.Number, t.Tele_Type, t.WorkExt
    FROM Persons p JOIN Groups g ON g.AutoId = p.GroupId
    LEFT JOIN PersonTelephones t ON t.PersonId = p.AutoId;

-- Groups
CREATE FUNCTION AddGroup(Name text DEFAULT NULL, ParentGroup int DEFAULT NULL) RETURNS int
LANGUAGE sql AS $$
    INSERT INTO Groups (Name, ParentGroup) VALUES ($1, $2) RETURNING AutoId
$$;

-- Returns the group's id, or NULL when there is no such group.
CREATE FUNCTION UpdateGroup(GroupId int DEFAULT NULL, Name text DEFAULT NULL, ParentGroup int DEFAULT NULL)
RETURNS int LANGUAGE sql AS $$
    WITH u AS (UPDATE Groups SET Name = $2, ParentGroup = $3 WHERE AutoId = $1 RETURNING AutoId)
    SELECT max(AutoId) FROM u
$$;

-- Returns how many groups went: the group and every group below it.
CREATE FUNCTION DeleteGroup(AutoId int DEFAULT NULL) RETURNS int
LANGUAGE sql AS $$
    WITH RECURSIVE t AS (
        SELECT g.AutoId FROM Groups g WHERE g.AutoId = $1
        UNION ALL SELECT g.AutoId FROM Groups g JOIN t ON g.ParentGroup = t.AutoId),
    d AS (DELETE FROM Groups WHERE Groups.AutoId IN (SELECT t.AutoId FROM t) RETURNING 1)
    SELECT count(*)::int FROM d
$$;

CREATE FUNCTION WelneViks() RETURNS SETOF Groups
LANGUAGE sql AS $$
    SELECT * FROM Groups ORDER BY AutoId
$$;

CREATE FUNCTION GetRoots() RETURNS SETOF Groups
LANGUAGE sql AS $$
    SELECT * FROM Groups WHERE ParentGroup IS NULL ORDER BY AutoId
$$;

CREATE FUNCTION WelneVikInfo(AutoId int DEFAULT NULL) RETURNS SETOF Groups
LANGUAGE sql AS $$
    SELECT * FROM Groups g WHERE g.AutoId = $1
$$;

CREATE FUNCTION WelneVikChilds(AutoId int DEFAULT NULL) RETURNS SETOF Groups
LANGUAGE sql AS $$
    SELECT * FROM Groups g WHERE g.ParentGroup = $1 ORDER BY g.AutoId
$$;

-- Persons
CREATE FUNCTION AddPerson(FName text DEFAULT NULL, LName text DEFAULT NULL, JobTitle text DEFAULT NULL,
    BirthDate date DEFAULT NULL, Address text DEFAULT NULL, EMail text DEFAULT NULL, GroupId int DEFAULT NULL,
    Note text DEFAULT NULL, Image bytea DEFAULT NULL) RETURNS int
LANGUAGE sql AS $$
    INSERT INTO Persons (FName, LName, JobTitle, BirthDate, Address, EMail, GroupId, Note, Image)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9) RETURNING AutoId
$$;

-- Returns the person's id, or NULL when there is no such person.
CREATE FUNCTION UpdatePerson(PersonId int DEFAULT NULL, FName text DEFAULT NULL, LName text DEFAULT NULL,
    JobTitle text DEFAULT NULL, BirthDate date DEFAULT NULL, Address text DEFAULT NULL, EMail text DEFAULT NULL,
    GroupId int DEFAULT NULL, Note text DEFAULT NULL, Image bytea DEFAULT NULL,
    LastModifiedDate date DEFAULT NULL) RETURNS int
LANGUAGE sql AS $$
    WITH u AS (UPDATE Persons SET FName = $2, LName = $3, JobTitle = $4, BirthDate = $5, Address = $6,
                   EMail = $7, GroupId = $8, Note = $9, Image = $10, LastModifiedDate = $11
               WHERE AutoId = $1 RETURNING AutoId)
    SELECT max(AutoId) FROM u
$$;

CREATE FUNCTION DeletePerson(AutoId int DEFAULT NULL) RETURNS int
LANGUAGE sql AS $$
    WITH d AS (DELETE FROM Persons p WHERE p.AutoId = $1 RETURNING 1)
    SELECT count(*)::int FROM d
$$;

CREATE FUNCTION GetPersonInfo(AutoId int DEFAULT NULL) RETURNS SETOF PersonInfos
LANGUAGE sql AS $$
    SELECT * FROM PersonInfos p WHERE p.AutoId = $1
$$;

-- @Name is a ready LIKE clause for FName + ' ' + LName and @Sort an ORDER BY list, both built by
-- the providers; a person's rows stay together after the sort, as Find reads them.
CREATE FUNCTION GetPersons(Name text DEFAULT '', GroupId int DEFAULT 0, BirthdateFrom text DEFAULT '',
    BirthdateTo text DEFAULT '', Teletype int DEFAULT 0, TeleNumber text DEFAULT NULL, Sort text DEFAULT '')
RETURNS SETOF PersonRows LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY EXECUTE
        'SELECT * FROM PersonRows WHERE ($1 = 0 OR GroupId = $1)'
        || ' AND ($2 = '''' OR BirthDate >= $2::date) AND ($3 = '''' OR BirthDate <= $3::date)'
        || ' AND ($4 = 0 OR Tele_Type = $4) AND (coalesce($5, '''') = '''' OR strpos(Number, $5) > 0)'
        || CASE WHEN coalesce($1, '') = '' THEN '' ELSE ' AND (FName + '' '' + LName)::citext ' || $1 END
        || ' ORDER BY ' || CASE WHEN coalesce($7, '') = '' THEN '' ELSE $7 || ', ' END || 'AutoId'
        USING $2, $3, $4, $5, $6;
END
$$;

-- Telephones
CREATE FUNCTION GetPersonTelephones(PersonId int DEFAULT NULL) RETURNS SETOF PersonTelephones
LANGUAGE sql AS $$
    SELECT * FROM PersonTelephones t WHERE t.PersonId = $1 ORDER BY t.AutoId
$$;

CREATE FUNCTION AddPersonTelephone(PersonId int DEFAULT NULL, Number text DEFAULT NULL, Tele_Type int DEFAULT NULL,
    WorkExt int DEFAULT NULL) RETURNS int
LANGUAGE sql AS $$
    INSERT INTO PersonTelephones (PersonId, Number, Tele_Type, WorkExt) VALUES ($1, $2, $3, $4) RETURNING AutoId
$$;

-- @AutoId is the person's id; returns how many telephones went.
CREATE FUNCTION DeletePersonTelephones(AutoId int DEFAULT NULL) RETURNS int
LANGUAGE sql AS $$
    WITH d AS (DELETE FROM PersonTelephones t WHERE t.PersonId = $1 RETURNING 1)
    SELECT count(*)::int FROM d
$$;
