-- Schema of the studio's trade data store (TradeData.db), version 8: instruments, their data
-- series, and the bars and ticks of each series. Dates are DateTime ticks.
CREATE TABLE [Version] ([ver] INTEGER NOT NULL);
INSERT INTO [Version] ([ver]) VALUES (8);

CREATE TABLE [Instrumets] (
    [InstrumentID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Symbol] TEXT NOT NULL UNIQUE,
    [Description] TEXT NULL,
    [Precision] INTEGER NOT NULL DEFAULT 4,
    [MinDistance] DECIMAL NULL,
    [MinAmount] DECIMAL NOT NULL DEFAULT 0,
    [ExpiryDate] INTEGER NULL);

CREATE TABLE [Series] (
    [SeriesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Type] INTEGER NOT NULL,
    [InstrumentID] INTEGER NOT NULL REFERENCES [Instrumets] ([InstrumentID]),
    [Title] TEXT NOT NULL);

CREATE TABLE [IntervalData] (
    [SeriesID] INTEGER NOT NULL REFERENCES [Series] ([SeriesID]),
    [Date] INTEGER NOT NULL,
    [Open] DECIMAL NOT NULL,
    [Close] DECIMAL NOT NULL,
    [High] DECIMAL NOT NULL,
    [Low] DECIMAL NOT NULL,
    PRIMARY KEY ([SeriesID], [Date]));

CREATE TABLE [TickData] (
    [SeriesID] INTEGER NOT NULL REFERENCES [Series] ([SeriesID]),
    [Date] INTEGER NOT NULL,
    [BidPrice] DECIMAL NOT NULL,
    [AskPrice] DECIMAL NOT NULL,
    PRIMARY KEY ([SeriesID], [Date]));
