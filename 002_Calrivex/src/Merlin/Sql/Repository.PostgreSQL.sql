-- The repository database for PostgreSQL: the tables behind Merlin.Database and its ten
-- [dbo].[spDml_audit_*] routines, each switched by "Flag". Merlin.Database calls a routine by
-- its name without brackets (dbo.spDml_audit_Users) with named arguments, and each routine
-- returns a cursor over its result in the column order the readers take by index; scalar
-- results are the first column of the first row. Contents and settings are xml, which keeps no
-- XML declaration, as SQL Server's xml type.
-- Loading the script drops and creates the schema dbo:
--   psql "host=127.0.0.1 dbname=calrivex_repo user=calrivex" -f Repository.PostgreSQL.sql

SET client_min_messages = warning;
DROP SCHEMA IF EXISTS dbo CASCADE;
CREATE SCHEMA dbo;

CREATE TABLE dbo.audit_Users (
    IdUser       uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    UserName     text NOT NULL UNIQUE,
    PasswordHash text NOT NULL,
    Disabled     boolean NOT NULL DEFAULT false,
    MobileAlias  text,
    WinUser      text,
    Domain       text,
    MachineName  text
);

CREATE TABLE dbo.audit_Roles (
    IdRole          uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    RoleName        text NOT NULL UNIQUE,
    LoweredRoleName text,
    Description     text
);

CREATE TABLE dbo.audit_UsersInRoles (
    UserId uuid REFERENCES dbo.audit_Users ON DELETE CASCADE,
    RoleId uuid REFERENCES dbo.audit_Roles ON DELETE CASCADE,
    PRIMARY KEY (UserId, RoleId)
);

-- Folders and documents; a document has its content in XmlQuery, a folder has none.
CREATE TABLE dbo.audit_Repository (
    IdRepository      uuid PRIMARY KEY,
    RepositoryName    text NOT NULL,
    OwnerId           uuid NOT NULL REFERENCES dbo.audit_Users ON DELETE CASCADE,
    GroupRepositoryId uuid REFERENCES dbo.audit_Repository ON DELETE CASCADE,
    XmlQuery          xml,
    Type              text NOT NULL,
    Description       text,
    KeyWords          text,
    SubType           text,
    GroupBy           text
);

-- A grant names a user or a group.
CREATE TABLE dbo.audit_Privileges (
    IdPrivilege  uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    IdRepository uuid NOT NULL REFERENCES dbo.audit_Repository ON DELETE CASCADE,
    UserId       uuid REFERENCES dbo.audit_Users ON DELETE CASCADE,
    RoleId       uuid REFERENCES dbo.audit_Roles ON DELETE CASCADE,
    CanDelete    boolean NOT NULL,
    CanRead      boolean NOT NULL,
    CanWrite     boolean NOT NULL,
    CHECK (UserId IS NOT NULL OR RoleId IS NOT NULL)
);

-- Repository settings per user name; the key 'application' holds the administration settings.
CREATE TABLE dbo.audit_Settings (
    UserName text PRIMARY KEY,
    XmlQuery xml
);

CREATE TABLE dbo.audit_AppSettings (
    Id         int PRIMARY KEY DEFAULT 1 CHECK (Id = 1),
    XmlSetting xml
);

-- SqlRepositoryAdmin lets only members of this group administer the repository.
INSERT INTO dbo.audit_Roles (RoleName, LoweredRoleName) VALUES ('Administrator', 'administrator');

CREATE FUNCTION dbo.UserId(name text) RETURNS uuid LANGUAGE sql STABLE AS
$$ SELECT IdUser FROM dbo.audit_Users WHERE UserName = name $$;

CREATE FUNCTION dbo.RoleId(name text) RETURNS uuid LANGUAGE sql STABLE AS
$$ SELECT IdRole FROM dbo.audit_Roles WHERE RoleName = name $$;

-- Case-insensitive begins-with (a), contains (b) and ends-with (c); an empty pattern matches all.
CREATE FUNCTION dbo.Matches(v text, a text, b text, c text) RETURNS boolean LANGUAGE sql IMMUTABLE AS
$$ SELECT (coalesce(a, '') = '' OR left(lower(coalesce(v, '')), length(a)) = lower(a))
      AND (coalesce(b, '') = '' OR strpos(lower(coalesce(v, '')), lower(b)) > 0)
      AND (coalesce(c, '') = '' OR right(lower(coalesce(v, '')), length(c)) = lower(c)) $$;

-- UserAuditFlag: GetHash 1, AddUser 2, DissableUser 3, EnableUser 4, GetGuid 7, GetUsers 9,
-- AlterPassword 10, Delete 11, CheckWinCred 12, LinkAccounts 13, GetMachine 14, SetMachine 15.
CREATE FUNCTION dbo.spDml_audit_Users("UserName" text, "PasswordHash" text, "Flag" int, "Output" boolean,
    "MobileAlias" text, "Domain" text, "WinUser" text, "MachineName" text) RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE r refcursor;
BEGIN
    CASE "Flag"
    WHEN 1 THEN
        OPEN r FOR SELECT PasswordHash FROM dbo.audit_Users WHERE UserName = "UserName" AND NOT Disabled;
    WHEN 2 THEN
        INSERT INTO dbo.audit_Users (UserName, PasswordHash, MobileAlias) VALUES ("UserName", "PasswordHash", "MobileAlias")
            ON CONFLICT DO NOTHING;
        OPEN r FOR SELECT FOUND;
    WHEN 3, 4 THEN
        UPDATE dbo.audit_Users SET Disabled = ("Flag" = 3) WHERE UserName = "UserName";
        OPEN r FOR SELECT FOUND;
    WHEN 7 THEN
        OPEN r FOR SELECT dbo.UserId("UserName");
    WHEN 9 THEN
        OPEN r FOR SELECT IdUser, UserName, Disabled, coalesce(WinUser, '') AS WinUser, coalesce(Domain, '') AS Domain
            FROM dbo.audit_Users ORDER BY UserName;
    WHEN 10 THEN
        UPDATE dbo.audit_Users SET PasswordHash = "PasswordHash" WHERE UserName = "UserName";
        OPEN r FOR SELECT FOUND;
    WHEN 11 THEN
        DELETE FROM dbo.audit_Users WHERE UserName = "UserName";
        OPEN r FOR SELECT FOUND;
    WHEN 12 THEN
        OPEN r FOR SELECT UserName FROM dbo.audit_Users
            WHERE lower(Domain) = lower("Domain") AND lower(WinUser) = lower("WinUser") AND NOT Disabled;
    WHEN 13 THEN
        UPDATE dbo.audit_Users SET Domain = "Domain", WinUser = "WinUser" WHERE UserName = "UserName";
        OPEN r FOR SELECT FOUND;
    WHEN 14 THEN
        OPEN r FOR SELECT MachineName FROM dbo.audit_Users WHERE UserName = "UserName";
    WHEN 15 THEN
        UPDATE dbo.audit_Users SET MachineName = "MachineName" WHERE UserName = "UserName";
        OPEN r FOR SELECT FOUND;
    END CASE;
    RETURN r;
END $$;

-- GroupAuditFlag: AddGroup 1, AlterGroup 2, RemoveGroup 3, GetAllGroups 5.
CREATE FUNCTION dbo.spDml_audit_Roles("RoleName" text, "RoleId" uuid, "LoweredRoleName" text, "Description" text,
    "Output" boolean, "Flag" int) RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE r refcursor;
BEGIN
    CASE "Flag"
    WHEN 1 THEN
        INSERT INTO dbo.audit_Roles (IdRole, RoleName, LoweredRoleName, Description)
            VALUES (coalesce(nullif("RoleId", '00000000-0000-0000-0000-000000000000'), gen_random_uuid()),
                    "RoleName", lower("RoleName"), "Description")
            ON CONFLICT DO NOTHING;
        OPEN r FOR SELECT FOUND;
    WHEN 2 THEN
        UPDATE dbo.audit_Roles SET RoleName = "RoleName", LoweredRoleName = lower("RoleName") WHERE IdRole = "RoleId";
        OPEN r FOR SELECT FOUND;
    WHEN 3 THEN
        DELETE FROM dbo.audit_Roles WHERE IdRole = "RoleId" OR RoleName = "RoleName";
        OPEN r FOR SELECT FOUND;
    WHEN 5 THEN
        OPEN r FOR SELECT IdRole, RoleName FROM dbo.audit_Roles ORDER BY RoleName;
    END CASE;
    RETURN r;
END $$;

-- Usr2GrpFlag: GetGroupsForUser 1, Delete 2, Insert 3.
CREATE FUNCTION dbo.spDml_audit_UsersInRoles("UserName" text, "Flag" int, "Output" boolean, "RoleName" text)
    RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE r refcursor;
BEGIN
    CASE "Flag"
    WHEN 1 THEN
        OPEN r FOR SELECT u.IdUser, u.UserName, g.IdRole, g.RoleName
            FROM dbo.audit_UsersInRoles ur
            JOIN dbo.audit_Users u ON u.IdUser = ur.UserId
            JOIN dbo.audit_Roles g ON g.IdRole = ur.RoleId
            WHERE u.UserName = "UserName" ORDER BY g.RoleName;
    WHEN 2 THEN
        DELETE FROM dbo.audit_UsersInRoles WHERE UserId = dbo.UserId("UserName") AND RoleId = dbo.RoleId("RoleName");
        OPEN r FOR SELECT FOUND;
    WHEN 3 THEN
        INSERT INTO dbo.audit_UsersInRoles (UserId, RoleId)
            SELECT dbo.UserId("UserName"), dbo.RoleId("RoleName")
            WHERE dbo.UserId("UserName") IS NOT NULL AND dbo.RoleId("RoleName") IS NOT NULL
            ON CONFLICT DO NOTHING;
        OPEN r FOR SELECT FOUND;
    END CASE;
    RETURN r;
END $$;

-- FolderAuditFlag: Update 2, Delete 3, HasChildren 4, Insert 6, GetChildren 7,
-- RemoveAllForUser 11, GetParentId 12. The top level of a user's repository is the nodes he owns
-- that have no parent; below it a node's children are those whose parent it is.
CREATE FUNCTION dbo.spDml_audit_RepositoryFolders("Flag" int, "IdRepository" uuid, "RepositoryName" text,
    "GroupRepositoryId" uuid, "OwnerName" text, "Type" text, "Output" int) RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE r refcursor;
BEGIN
    CASE "Flag"
    WHEN 2 THEN
        UPDATE dbo.audit_Repository SET RepositoryName = "RepositoryName" WHERE IdRepository = "IdRepository";
        OPEN r FOR SELECT FOUND;
    WHEN 3 THEN
        DELETE FROM dbo.audit_Repository WHERE IdRepository = "IdRepository";
        OPEN r FOR SELECT FOUND;
    WHEN 4 THEN
        OPEN r FOR SELECT EXISTS (SELECT 1 FROM dbo.audit_Repository
            WHERE GroupRepositoryId = "GroupRepositoryId"
               OR ("GroupRepositoryId" IS NULL AND GroupRepositoryId IS NULL AND OwnerId = dbo.UserId("OwnerName")));
    WHEN 6 THEN
        INSERT INTO dbo.audit_Repository (IdRepository, RepositoryName, OwnerId, GroupRepositoryId, Type)
            SELECT "IdRepository", "RepositoryName", IdUser, "GroupRepositoryId", "Type"
            FROM dbo.audit_Users WHERE UserName = "OwnerName";
        OPEN r FOR SELECT FOUND;
    WHEN 7 THEN
        OPEN r FOR SELECT n.IdRepository, n.RepositoryName, n.OwnerId, n.GroupRepositoryId, u.UserName,
                n.XmlQuery IS NOT NULL AS HasContent, n.Type, n.Description, n.KeyWords, n.GroupBy
            FROM dbo.audit_Repository n JOIN dbo.audit_Users u ON u.IdUser = n.OwnerId
            WHERE n.GroupRepositoryId = "IdRepository"
               OR ("IdRepository" IS NULL AND n.GroupRepositoryId IS NULL AND u.UserName = "OwnerName")
            ORDER BY n.RepositoryName;
    WHEN 11 THEN
        DELETE FROM dbo.audit_Repository WHERE OwnerId = dbo.UserId("OwnerName");
        OPEN r FOR SELECT FOUND;
    WHEN 12 THEN
        OPEN r FOR SELECT GroupRepositoryId FROM dbo.audit_Repository WHERE IdRepository = "IdRepository";
    END CASE;
    RETURN r;
END $$;

-- DocumentAuditFlag: InsertWithContent 1, Update 2, GetNodeContent 6.
CREATE FUNCTION dbo.spDml_audit_RepositoryDocuments("Flag" int, "IdRepository" uuid, "RepositoryName" text,
    "GroupRepositoryId" uuid, "OwnerName" text, "Output" boolean, "XmlQuery" text, "Type" text)
    RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE r refcursor;
BEGIN
    CASE "Flag"
    WHEN 1 THEN
        INSERT INTO dbo.audit_Repository (IdRepository, RepositoryName, OwnerId, GroupRepositoryId, XmlQuery, Type)
            SELECT "IdRepository", "RepositoryName", IdUser, "GroupRepositoryId", "XmlQuery"::xml, "Type"
            FROM dbo.audit_Users WHERE UserName = "OwnerName";
        OPEN r FOR SELECT FOUND;
    WHEN 2 THEN
        UPDATE dbo.audit_Repository SET RepositoryName = "RepositoryName", XmlQuery = "XmlQuery"::xml
            WHERE IdRepository = "IdRepository";
        OPEN r FOR SELECT FOUND;
    WHEN 6 THEN
        OPEN r FOR SELECT XmlQuery FROM dbo.audit_Repository WHERE IdRepository = "IdRepository";
    END CASE;
    RETURN r;
END $$;

-- ReportAccessFlag: GrantAccess 1, UpdateAccess 2, DeletePrivilege 3, GetAllForUser 4,
-- RemoveAllForUser 7, GetAllInRepository 8.
CREATE FUNCTION dbo.spDml_audit_Privileges("Flag" int, "UserName" text, "RoleName" text, "RepositoryId" uuid,
    "IdPrivilege" uuid, "Delete" boolean, "Read" boolean, "Write" boolean, "Output" boolean)
    RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE r refcursor;
BEGIN
    CASE "Flag"
    WHEN 1 THEN
        INSERT INTO dbo.audit_Privileges (IdRepository, UserId, RoleId, CanDelete, CanRead, CanWrite)
            SELECT "RepositoryId", dbo.UserId("UserName"), dbo.RoleId("RoleName"), "Delete", "Read", "Write"
            WHERE coalesce(dbo.UserId("UserName"), dbo.RoleId("RoleName")) IS NOT NULL;
        OPEN r FOR SELECT FOUND;
    WHEN 2 THEN
        UPDATE dbo.audit_Privileges SET CanDelete = "Delete", CanRead = "Read", CanWrite = "Write"
            WHERE IdPrivilege = "IdPrivilege";
        OPEN r FOR SELECT FOUND;
    WHEN 3 THEN
        DELETE FROM dbo.audit_Privileges WHERE IdPrivilege = "IdPrivilege";
        OPEN r FOR SELECT FOUND;
    WHEN 4 THEN
        OPEN r FOR SELECT p.IdPrivilege, p.UserId, u.UserName, p.RoleId, g.RoleName, n.IdRepository,
                n.RepositoryName, n.Type, p.CanDelete, p.CanRead, p.CanWrite
            FROM dbo.audit_Privileges p
            JOIN dbo.audit_Repository n ON n.IdRepository = p.IdRepository
            LEFT JOIN dbo.audit_Users u ON u.IdUser = p.UserId
            LEFT JOIN dbo.audit_Roles g ON g.IdRole = p.RoleId
            WHERE p.UserId = dbo.UserId("UserName")
               OR p.RoleId IN (SELECT RoleId FROM dbo.audit_UsersInRoles WHERE UserId = dbo.UserId("UserName"));
    WHEN 7 THEN
        DELETE FROM dbo.audit_Privileges WHERE UserId = dbo.UserId("UserName");
        OPEN r FOR SELECT FOUND;
    WHEN 8 THEN
        OPEN r FOR SELECT p.IdPrivilege, p.CanDelete, p.CanRead, p.CanWrite, n.IdRepository, n.RepositoryName,
                n.Type, p.RoleId, p.UserId, g.RoleName, u.UserName
            FROM dbo.audit_Privileges p
            JOIN dbo.audit_Repository n ON n.IdRepository = p.IdRepository
            LEFT JOIN dbo.audit_Users u ON u.IdUser = p.UserId
            LEFT JOIN dbo.audit_Roles g ON g.IdRole = p.RoleId;
    END CASE;
    RETURN r;
END $$;

-- SettingsAuditFlag: SaveSettings 1, GetSettings 2 (false when none are stored), Delete 3.
CREATE FUNCTION dbo.spDml_audit_Settings("Flag" int, "UserName" text, "XmlQuery" text)
    RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE r refcursor;
BEGIN
    CASE "Flag"
    WHEN 1 THEN
        INSERT INTO dbo.audit_Settings (UserName, XmlQuery) VALUES ("UserName", "XmlQuery"::xml)
            ON CONFLICT (UserName) DO UPDATE SET XmlQuery = EXCLUDED.XmlQuery;
        OPEN r FOR SELECT true;
    WHEN 2 THEN
        IF EXISTS (SELECT 1 FROM dbo.audit_Settings WHERE UserName = "UserName") THEN
            OPEN r FOR SELECT XmlQuery FROM dbo.audit_Settings WHERE UserName = "UserName";
        ELSE
            OPEN r FOR SELECT false;
        END IF;
    WHEN 3 THEN
        DELETE FROM dbo.audit_Settings WHERE UserName = "UserName";
        OPEN r FOR SELECT FOUND;
    END CASE;
    RETURN r;
END $$;

-- AppSettingsAuditFlag: Get 1, Set 2.
CREATE FUNCTION dbo.spDml_audit_AppSettings("XmlSetting" text, "Flag" int) RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE r refcursor;
BEGIN
    CASE "Flag"
    WHEN 1 THEN
        OPEN r FOR SELECT XmlSetting FROM dbo.audit_AppSettings;
    WHEN 2 THEN
        INSERT INTO dbo.audit_AppSettings (Id, XmlSetting) VALUES (1, "XmlSetting"::xml)
            ON CONFLICT (Id) DO UPDATE SET XmlSetting = EXCLUDED.XmlSetting;
        OPEN r FOR SELECT true;
    END CASE;
    RETURN r;
END $$;

-- Nodes the owner has or is granted (directly or through a group), filtered by begins-with (A),
-- contains (B) and ends-with (C) patterns; empty patterns match everything.
CREATE FUNCTION dbo.spDml_audit_RepositorySearch("OwnerName" text,
    "RepositoryNameA" text, "RepositoryNameB" text, "RepositoryNameC" text,
    "DescriptionA" text, "DescriptionB" text, "DescriptionC" text, "KeyWordA" text, "TypeA" text,
    "SubTypeA" text, "SubTypeB" text, "SubTypeC" text, "GroupByA" text, "GroupByB" text, "GroupByC" text)
    RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE r refcursor;
BEGIN
    OPEN r FOR SELECT n.IdRepository, n.OwnerId, n.RepositoryName, n.GroupRepositoryId, u.UserName,
            n.XmlQuery IS NOT NULL AS HasContent, NULL::text AS Path, n.Type, n.Description, n.KeyWords, n.SubType, n.GroupBy
        FROM dbo.audit_Repository n JOIN dbo.audit_Users u ON u.IdUser = n.OwnerId
        WHERE (u.UserName = "OwnerName" OR EXISTS (SELECT 1 FROM dbo.audit_Privileges p
                WHERE p.IdRepository = n.IdRepository AND p.CanRead
                  AND (p.UserId = dbo.UserId("OwnerName") OR p.RoleId IN
                      (SELECT RoleId FROM dbo.audit_UsersInRoles WHERE UserId = dbo.UserId("OwnerName")))))
          AND dbo.Matches(n.RepositoryName, "RepositoryNameA", "RepositoryNameB", "RepositoryNameC")
          AND dbo.Matches(n.Description, "DescriptionA", "DescriptionB", "DescriptionC")
          AND dbo.Matches(n.KeyWords, '', "KeyWordA", '')
          AND dbo.Matches(n.Type, '', "TypeA", '')
          AND dbo.Matches(n.SubType, "SubTypeA", "SubTypeB", "SubTypeC")
          AND dbo.Matches(n.GroupBy, "GroupByA", "GroupByB", "GroupByC")
        ORDER BY n.RepositoryName;
    RETURN r;
END $$;

-- MetaAuditFlag: Update 1.
CREATE FUNCTION dbo.spDml_audit_RepositoryMeta("IdRepository" uuid, "GroupBy" text, "SubType" text, "KeyWord" text,
    "Description" text, "Output" boolean, "Flag" int) RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE r refcursor;
BEGIN
    CASE "Flag"
    WHEN 1 THEN
        UPDATE dbo.audit_Repository SET GroupBy = "GroupBy", SubType = "SubType", KeyWords = "KeyWord",
                Description = "Description"
            WHERE IdRepository = "IdRepository";
        OPEN r FOR SELECT FOUND;
    END CASE;
    RETURN r;
END $$;
