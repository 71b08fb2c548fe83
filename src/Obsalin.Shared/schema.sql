-- The lead store: one row a seller, keyed by the seller's id on the site.
CREATE TABLE IF NOT EXISTS lead (
    id VARCHAR(64) NOT NULL PRIMARY KEY,
    name VARCHAR(255),
    phone VARCHAR(32),
    address VARCHAR(512),
    url VARCHAR(1024),
    updated_at DATETIME NOT NULL
);
