-- The two MySQL databases of the example project: dbtyp_src is the source, dbtyp_dst the target.
DROP DATABASE IF EXISTS dbtyp_src; CREATE DATABASE dbtyp_src; USE dbtyp_src;
CREATE TABLE customer (id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(60) NOT NULL, email VARCHAR(100) NULL);
CREATE TABLE orders (id INT NOT NULL PRIMARY KEY, customer_id INT NOT NULL, total DECIMAL(12,2) NULL,
  CONSTRAINT fk_orders_customer FOREIGN KEY (customer_id) REFERENCES customer (id));
CREATE INDEX ix_orders_total ON orders (total);
CREATE VIEW big_orders AS SELECT id, total FROM orders WHERE total > 100;
DELIMITER //
CREATE PROCEDURE touch_customer(IN p_id INT) BEGIN UPDATE customer SET name = name WHERE id = p_id; END//
CREATE FUNCTION order_total(p_id INT) RETURNS DECIMAL(12,2) READS SQL DATA BEGIN RETURN (SELECT total FROM orders WHERE id = p_id); END//
DELIMITER ;
DROP DATABASE IF EXISTS dbtyp_dst; CREATE DATABASE dbtyp_dst; USE dbtyp_dst;
CREATE TABLE customer (id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(30) NOT NULL);
CREATE TABLE legacy (id INT NOT NULL PRIMARY KEY);
-- Rows for the data comparison: the customer table after the schema sync, and price lists.
USE dbtyp_src;
INSERT INTO customer (id, name, email) VALUES (1, 'Ann', 'ann@example.org'), (2, 'O''Brien', NULL), (3, 'Carl', 'carl@example.org');
CREATE TABLE price (code INT NOT NULL PRIMARY KEY, label VARCHAR(40) NULL, amount DECIMAL(10,2) NULL, valid_from DATETIME NULL, note VARCHAR(40) NULL);
INSERT INTO price VALUES (1, 'base', 10.50, '2020-01-02 03:04:05', 'src note'), (2, 'extra', NULL, NULL, 'x'), (4, 'new', 4.00, '2021-05-06 00:00:00', NULL);
USE dbtyp_dst;
INSERT INTO customer (id, name) VALUES (1, 'Ann'), (2, 'Obrien'), (9, 'Gone');
CREATE TABLE price (code INT NOT NULL PRIMARY KEY, label VARCHAR(40) NULL, amount DECIMAL(10,2) NULL, valid_from DATETIME NULL, note VARCHAR(40) NULL);
INSERT INTO price VALUES (1, 'base', 9.99, '2020-01-02 03:04:05', 'dst note'), (2, 'extra', NULL, NULL, 'x'), (3, 'old', 1.00, NULL, NULL);
