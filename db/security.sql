-- Database of the site: users, profiles, menus and the stored procedures the pages call.
CREATE DATABASE IF NOT EXISTS security CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'security'@'localhost' IDENTIFIED BY 'security';
GRANT ALL ON security.* TO 'security'@'localhost';
USE security;

DROP TABLE IF EXISTS PerfilMenu, Menu, Usuario, Perfil;
CREATE TABLE Perfil (CodPerfil INT PRIMARY KEY, Descripcion VARCHAR(50) NOT NULL);
-- Clave: FormsAuthentication's SHA1 hash of the password, upper-case hex.
CREATE TABLE Usuario (IdUsuario VARCHAR(50) PRIMARY KEY, Clave CHAR(40), CodPerfil INT NOT NULL REFERENCES Perfil (CodPerfil));
-- A root item has MenuId = PadreId; a child names its parent in PadreId.
CREATE TABLE Menu (MenuId INT PRIMARY KEY, PadreId INT NOT NULL, Descripcion VARCHAR(100) NOT NULL, Url VARCHAR(200) NOT NULL DEFAULT '');
CREATE TABLE PerfilMenu (CodPerfil INT REFERENCES Perfil (CodPerfil), MenuId INT REFERENCES Menu (MenuId), PRIMARY KEY (CodPerfil, MenuId));

INSERT INTO Perfil VALUES (1, 'Administrador'), (2, 'Ventas');
-- admin signs in on Login1.aspx (password Admin2026); jperez is the first account of the company directory.
INSERT INTO Usuario VALUES ('admin', UPPER(SHA1('Admin2026')), 1), ('jperez', NULL, 2);
INSERT INTO Menu VALUES
  (1, 1, 'Seguridad', ''),
  (10, 1, 'Inicio', 'FrmCentral.aspx'),
  (11, 10, 'Perfil', 'FrmLogin.aspx'),
  (12, 10, 'Sesion', 'FrmTimeUp.aspx'),
  (26, 1, 'Peldalor', 'Default_Peldalor.aspx'),
  (2000, 2000, 'Informes', 'FrmCentral.aspx'),
  (2001, 2000, 'Encabezado', 'encabezado.aspx');
INSERT INTO PerfilMenu SELECT 1, MenuId FROM Menu;
INSERT INTO PerfilMenu VALUES (2, 1), (2, 10), (2, 12), (2, 26);

DELIMITER //
CREATE OR REPLACE PROCEDURE ADM_ValidaUsuario(IN IdUsuario VARCHAR(50), IN Clave VARCHAR(40))
SELECT u.IdUsuario, u.CodPerfil FROM Usuario u WHERE u.IdUsuario = IdUsuario AND u.Clave = Clave//
CREATE OR REPLACE PROCEDURE ADM_ValidaPerfilUsuario(IN IdUsuario VARCHAR(50))
SELECT u.CodPerfil FROM Usuario u WHERE u.IdUsuario = IdUsuario//
CREATE OR REPLACE PROCEDURE ADM_CargaMenu(IN Usuario VARCHAR(50))
SELECT m.MenuId, m.PadreId, m.Descripcion, m.Url FROM Usuario u JOIN PerfilMenu p ON p.CodPerfil = u.CodPerfil
  JOIN Menu m ON m.MenuId = p.MenuId WHERE u.IdUsuario = Usuario ORDER BY m.MenuId//
CREATE OR REPLACE PROCEDURE ADM_Llenamenu(IN CodPerfil INT)
SELECT m.MenuId, m.PadreId, m.Descripcion, m.Url FROM PerfilMenu p JOIN Menu m ON m.MenuId = p.MenuId
  WHERE p.CodPerfil = CodPerfil ORDER BY m.MenuId//
DELIMITER ;
