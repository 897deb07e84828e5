-- The sign-up page's database; safe to run again.
CREATE DATABASE IF NOT EXISTS auditionbuilder;
CREATE USER IF NOT EXISTS 'auditionbuilder'@'127.0.0.1' IDENTIFIED BY 'auditionbuilder';
GRANT SELECT, INSERT ON auditionbuilder.* TO 'auditionbuilder'@'127.0.0.1';
USE auditionbuilder;

CREATE TABLE IF NOT EXISTS country (
    country_id INT AUTO_INCREMENT PRIMARY KEY,
    country_name VARCHAR(100) NOT NULL
);
CREATE TABLE IF NOT EXISTS state (
    state_id INT AUTO_INCREMENT PRIMARY KEY,
    state_name VARCHAR(100) NOT NULL,
    country_id INT NOT NULL REFERENCES country (country_id)
);
CREATE TABLE IF NOT EXISTS city (
    city_id INT AUTO_INCREMENT PRIMARY KEY,
    city_name VARCHAR(100) NOT NULL,
    state_id INT NOT NULL REFERENCES state (state_id)
);
CREATE TABLE IF NOT EXISTS users (
    user_id INT AUTO_INCREMENT PRIMARY KEY,
    user_name VARCHAR(100),
    password VARCHAR(100),
    email_id VARCHAR(100),
    seq_que VARCHAR(100),
    seq_ans VARCHAR(100),
    first_name VARCHAR(100),
    last_name VARCHAR(100),
    dob DATE,
    gender VARCHAR(100),
    address VARCHAR(100),
    country_name VARCHAR(100),
    state_name VARCHAR(100),
    city_name VARCHAR(100),
    user_role VARCHAR(100),
    pincode VARCHAR(100),
    ph_no VARCHAR(100),
    profile_image VARCHAR(100)
);

INSERT IGNORE INTO country (country_id, country_name) VALUES (1, 'India'), (2, 'United States');
INSERT IGNORE INTO state (state_id, state_name, country_id) VALUES
    (1, 'Maharashtra', 1), (2, 'Karnataka', 1), (3, 'California', 2);
INSERT IGNORE INTO city (city_id, city_name, state_id) VALUES
    (1, 'Mumbai', 1), (2, 'Pune', 1), (3, 'Bengaluru', 2), (4, 'Mysuru', 2), (5, 'Los Angeles', 3), (6, 'San Francisco', 3);
