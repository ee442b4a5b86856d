-- Schema of the analytics database; EF never creates it (AnalyticsService sets no initializer).
CREATE TABLE IF NOT EXISTS public."HeatMapConfigurations" (
    "Id" uuid PRIMARY KEY,
    "SourceUid" uuid NOT NULL,
    "Time" timestamp NOT NULL,
    "Name" text,
    "Width" integer NOT NULL,
    "Height" integer NOT NULL
);
CREATE TABLE IF NOT EXISTS public."DetectorSamples" (
    "Id" uuid PRIMARY KEY,
    "SourceUid" uuid NOT NULL,
    "Time" timestamp NOT NULL,
    "X" integer NOT NULL,
    "Y" integer NOT NULL
);
CREATE TABLE IF NOT EXISTS public."ZoneSamples" (
    "Id" uuid PRIMARY KEY,
    "SourceUid" uuid NOT NULL,
    "Time" timestamp NOT NULL,
    "ZoneId" integer NOT NULL,
    "Count" integer NOT NULL
);
CREATE INDEX IF NOT EXISTS "HeatMapConfigurations_SourceUid" ON public."HeatMapConfigurations" ("SourceUid", "Time");
CREATE INDEX IF NOT EXISTS "DetectorSamples_SourceUid" ON public."DetectorSamples" ("SourceUid", "Time");
CREATE INDEX IF NOT EXISTS "ZoneSamples_SourceUid" ON public."ZoneSamples" ("SourceUid", "Time");
