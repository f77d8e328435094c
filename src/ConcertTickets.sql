-- Creates the ConcertTickets database and its CustomerSales table for the main window's sales.
-- Run once: sqlcmd -S .\SQLEXPRESS -i src\ConcertTickets.sql (the folder C:\Databases must exist).
USE master;
GO
CREATE DATABASE ConcertTickets
ON PRIMARY (NAME = ConcertTickets, FILENAME = 'C:\Databases\ConcertTickets.MDF')
LOG ON (NAME = ConcertTickets_log, FILENAME = 'C:\Databases\ConcertTickets_log.LDF');
GO
USE ConcertTickets;
GO
CREATE TABLE CustomerSales
(
    CustomerSaleID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SaleDate DATETIME NOT NULL,
    NumberOfTickets INT NOT NULL,
    PricePerTicket DECIMAL(10,2) NOT NULL,
    SeatSection NVARCHAR(50) NULL,
    Subtotal DECIMAL(10,2) NOT NULL,
    HstTaxAmount FLOAT NOT NULL,
    Total DECIMAL(10,2) NOT NULL
);
GO
-- The program attaches the file itself as a user instance, so the server lets go of it here.
USE master;
GO
EXEC sp_detach_db @dbname = N'ConcertTickets';
GO
