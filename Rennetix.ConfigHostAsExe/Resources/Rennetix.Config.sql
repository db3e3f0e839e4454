-- Schema of the seed database Resources/Rennetix.Config.sqlite (version 1.0; UpgradeConfigv*.xml bring it to 1.2).
-- Made with: sqlite3 Resources/Rennetix.Config.sqlite < Resources/Rennetix.Config.sql
CREATE TABLE DBVersion (
  VersionId int PRIMARY KEY NOT NULL,
  Date datetime NOT NULL,
  MajorVersionNumber int NOT NULL,
  MinorVersionNumber int NOT NULL,
  Comment nvarchar);
INSERT INTO DBVersion (VersionId, Date, MajorVersionNumber, MinorVersionNumber, Comment) VALUES (1, '2020-01-01 00:00:00', 1, 0, 'Sites and devices');
CREATE TABLE Site (
  SiteId integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  IpAddress nvarchar NOT NULL,
  Name nvarchar NOT NULL);
CREATE TABLE Device (
  Name nvarchar NOT NULL,
  DeviceId nvarchar NOT NULL,
  SiteId integer NOT NULL,
  DeviceType nvarchar,
  ProtoCfgSerialized blob,
  DriverCfgSerialized blob,
  PRIMARY KEY (DeviceId, SiteId),
  FOREIGN KEY (SiteId) REFERENCES Site (SiteId) ON DELETE CASCADE);
