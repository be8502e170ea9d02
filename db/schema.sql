-- The tables and columns that HrReport's two reports read, in SQL Server's types.
CREATE TABLE System_Users (
    UserID int PRIMARY KEY,
    UserName nvarchar(50),
    PostTitle nvarchar(50),
    AssuranceInfo nvarchar(50),
    IsDifficulty int,
    residenceType nvarchar(20),
    DepartmentID int,
    post int,
    business int
);
CREATE TABLE System_Department (
    DepartmentID int PRIMARY KEY,
    DepartmentName nvarchar(50)
);
CREATE TABLE system_paramValue (
    paramTypeId int,
    paramValue nvarchar(20),
    paramValueName nvarchar(50)
);
CREATE TABLE HR_Insurance (
    ID int PRIMARY KEY,
    UserID int,
    InsuranceType int,
    InsuranceInfo int
);
CREATE TABLE HR_Contract (
    UserID int,
    Status int,
    BeginDate datetime,
    EndDate datetime
);
CREATE TABLE Hr_ChangeDetail (
    UserID int,
    TypeID int,
    ForceDate datetime,
    OtherInfo nvarchar(200)
);
