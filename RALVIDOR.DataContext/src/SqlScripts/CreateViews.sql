-- Views of the event database. {0} is the system database (a schema on PostgreSQL); each view is
-- one batch, batches are split at the word in capitals below.
CREATE VIEW "ParticipantView" AS
SELECT ep."RALVIDOREventId", t."RALVIDORTeamId", t."RALVIDORDistrictId", ep."IsActive", ep."WPAKey", ep."WPAKeyStatus",
       ep."CardCarryQualification", ep."WasAddedFromUI" AS "ParticipantWasAddedFromUI", ep."AllianceNumber", ep."AllianceParticipantType",
       t."TeamNumber", t."TeamNameLong", t."TeamNameShort", td."DetailValue" AS "RobotName", t."City", t."StateProv", t."Country",
       t."RookieYear", t."WasAddedFromUI" AS "TeamWasAddedFromUI", t."SchoolName"
FROM {0}."Team" t
LEFT JOIN "EventParticipant" ep ON ep."RALVIDORTeamId" = t."RALVIDORTeamId"
LEFT JOIN {0}."TeamDetail" td ON td."RALVIDORTeamId" = t."RALVIDORTeamId" AND td."DetailKey" = 'RobotName'
GO
CREATE VIEW "AwardAssignmentView" AS
SELECT a."RALVIDORAwardId", a."TournamentType", a."AwardType", a."CultureType", a."Day", a."AwardName", a."Description", a."DefaultQuantity",
       a."CMPQualifying", a."AllowManualEntry", a."DisplayOrderUi", a."DisplayOrderOnline", aa."RALVIDOREventId", aa."Series", aa."RALVIDORTeamId",
       aa."FirstName", aa."LastName", t."TeamNumber", t."RookieYear", t."TeamNameShort", t."TeamNameLong",
       t."City" || ', ' || t."StateProv" || ' ' || t."Country" AS "TeamLocation", aa."Script", aa."IsPublic", aa."ReceivedFromJudges"
FROM "AwardAssignment" aa
JOIN {0}."Award" a ON a."RALVIDORAwardId" = aa."RALVIDORAwardId"
LEFT JOIN {0}."Team" t ON t."RALVIDORTeamId" = aa."RALVIDORTeamId"
GO
CREATE VIEW "AwardAssignmentHistoricalView" AS
SELECT a."RALVIDORAwardId", a."TournamentType", a."AwardType", a."CultureType", a."Day", a."AwardName", a."Description", a."DefaultQuantity",
       a."CMPQualifying", a."AllowManualEntry", a."DisplayOrderUi", a."DisplayOrderOnline", aa."RALVIDOREventId", aa."Series", aa."RALVIDORTeamId",
       aa."FirstName", aa."LastName", t."TeamNumber", t."RookieYear", t."TeamNameShort", t."TeamNameLong",
       t."City" || ', ' || t."StateProv" || ' ' || t."Country" AS "TeamLocation", aa."Script", aa."IsPublic", aa."ReceivedFromJudges"
FROM "AwardAssignmentHistorical" aa
JOIN {0}."Award" a ON a."RALVIDORAwardId" = aa."RALVIDORAwardId"
LEFT JOIN {0}."Team" t ON t."RALVIDORTeamId" = aa."RALVIDORTeamId"
GO
CREATE VIEW "AwardAssignmentJudgeView" AS
SELECT a."RALVIDORAwardId", a."TournamentType", a."AwardType", a."CultureType", a."Day", a."AwardName", a."Description", a."DefaultQuantity",
       a."CMPQualifying", a."AllowManualEntry", a."DisplayOrderUi", a."DisplayOrderOnline", aa."RALVIDOREventId", aa."Series", aa."RALVIDORTeamId",
       aa."FirstName", aa."LastName", t."TeamNumber", t."RookieYear", t."TeamNameShort", t."TeamNameLong",
       t."City" || ', ' || t."StateProv" || ' ' || t."Country" AS "TeamLocation", aa."Script", aa."ReleasedToScorekeeper"
FROM "AwardAssignmentJudges" aa
JOIN {0}."Award" a ON a."RALVIDORAwardId" = aa."RALVIDORAwardId"
LEFT JOIN {0}."Team" t ON t."RALVIDORTeamId" = aa."RALVIDORTeamId"
