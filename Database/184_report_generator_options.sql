-- The options the report generator (121 PriveTec over 108 AlvaNix) reads at its start, over the registry's and the
-- command line's, besides zparams and zinstallations (010): the long option values, the names of the user error
-- categories and the product error codes put in them, and the web addresses of the report folders.
-- Caller: 108 AlvaNix TBrOptionsDbo (ReadBigDbOptions, ReadErrorCategories, ReadUserDefinedErrorCategories,
-- ReadWebMappings; WriteBigDbOptions), run by BrGlobalVariables.Initialize.

-- Options whose values outgrow zparams (paramname as in zparams).
CREATE TABLE zbigparams (
  paramname VARCHAR(255) NOT NULL PRIMARY KEY,
  paramvalue LONGTEXT NULL
);

-- The user error categories (errorset bits U1, U2, ... in errorcategory order): their names and the kind of error
-- each stands for (categorytype, as TBrBackupErrors numbers them: 0 user, 1 file, 2 media, 3 network, 4 operation,
-- 5 other).
CREATE TABLE errorcategorynames (
  errorcategory INT NOT NULL PRIMARY KEY,
  categoryname VARCHAR(255) NOT NULL,
  categorytype INT NOT NULL DEFAULT 0
);

-- A backup product's error code (proprietaryerrorcode) put in a user error category.
CREATE TABLE errorcategories (
  product_id INT NOT NULL,
  proprietaryerrorcode VARCHAR(255) NOT NULL,
  errorcategory INT NOT NULL,
  PRIMARY KEY (product_id, proprietaryerrorcode)
);

-- The web address (weburl) a report folder (filepath, a report's reportlocation) is served under: the link of a
-- report exported to a file in its notification mail.
CREATE TABLE zwebpathmap (
  filepath VARCHAR(1024) NOT NULL,
  weburl VARCHAR(1024) NOT NULL
);
