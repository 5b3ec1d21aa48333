-- Master database: where each company's database lives, by RUC.
CREATE TABLE databases (
    ruc       varchar(11) PRIMARY KEY,
    servidor  text NOT NULL,
    database  text NOT NULL,
    username  text NOT NULL,
    password  text NOT NULL
);

INSERT INTO databases VALUES ('20123456789', 'localhost', 'printerapp_empresa', 'printerapp', 'printerapp');
