-- A first, tiny schema: what the SQL Server stand-in's own checks call (an output parameter and a return
-- value, two result sets, a table-valued parameter). The product's tables and procedures come in later files.

CREATE TABLE standin_check_item (
  item_id INT AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(255) NOT NULL,
  enabled BOOLEAN NOT NULL DEFAULT 1,
  created DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

DELIMITER //

-- Adds an item; its id comes back in @item_id, the number of items as the return value.
CREATE PROCEDURE standin_check_add_item(IN name VARCHAR(255), OUT item_id INT, OUT RETURN_VALUE INT)
BEGIN
  INSERT INTO standin_check_item (name) VALUES (name);
  SET item_id = LAST_INSERT_ID();
  SELECT COUNT(*) INTO RETURN_VALUE FROM standin_check_item;
END //

-- Two result sets: the items, then their count.
CREATE PROCEDURE standin_check_two_results()
BEGIN
  SELECT item_id, name, enabled, created FROM standin_check_item ORDER BY item_id;
  SELECT COUNT(*) AS item_count FROM standin_check_item;
END //

-- The items whose ids are in the table-valued parameter @ids (one int column).
CREATE PROCEDURE standin_check_items_by_ids()
BEGIN
  SELECT i.item_id, i.name FROM standin_check_item i JOIN `@ids` ids ON ids.c1 = i.item_id ORDER BY i.item_id;
END //

DELIMITER ;
