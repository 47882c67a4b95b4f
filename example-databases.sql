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
