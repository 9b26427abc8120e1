-- Stand-in for the broadcasting host program's own database tables (users and groups,
-- schedules and their broadcast grid, phonograms with attributes) that the plug-in's
-- queries name, with a small demo data set. Loaded after 003_MediaPlanner/sql/schema.sql.
-- Times in the grid (play_blocks.b_time, dur, runtime_ms) and ph.duration are milliseconds.

CREATE TABLE users (
	id serial PRIMARY KEY,
	login varchar(50) NOT NULL,
	fullname varchar(255) NOT NULL,
	description varchar(255)
);

CREATE TABLE groups (
	id serial PRIMARY KEY,
	str_id varchar(20),
	name varchar(255) NOT NULL
);

CREATE TABLE user_group (
	user_id integer NOT NULL,
	group_id integer NOT NULL,
	PRIMARY KEY (user_id, group_id)
);

CREATE TABLE schedules (
	id serial PRIMARY KEY,
	name varchar(255) NOT NULL,
	path varchar(255) NOT NULL,
	disabled integer
);

-- A grid applies to its schedule from bdate on, until a later grid of the schedule starts.
CREATE TABLE grids (
	id serial PRIMARY KEY,
	schedule_id integer NOT NULL,
	bdate timestamp NOT NULL
);

-- week_day: 1..7 Monday..Sunday, 8 any weekday, 9 weekend, 0 every day; or a date by
-- month_num and month_day.
CREATE TABLE grid_days (
	id serial PRIMARY KEY,
	grid_id integer NOT NULL,
	week_day integer,
	month_num integer,
	month_day integer
);

CREATE TABLE grid_clocks (
	id serial PRIMARY KEY,
	name varchar(255) NOT NULL
);

-- The clock played in hour hour_num (0..23) of a grid day.
CREATE TABLE grid_clock_pos (
	id serial PRIMARY KEY,
	day_id integer NOT NULL,
	clock_id integer NOT NULL,
	hour_num integer NOT NULL
);

-- type: 1 advertisement, 2 news, 4 show, 16 music; b_time is the offset within the hour.
CREATE TABLE play_blocks (
	id serial PRIMARY KEY,
	name varchar(255) NOT NULL,
	type integer NOT NULL,
	b_time integer NOT NULL,
	dur integer NOT NULL,
	runtime_ms integer
);

CREATE TABLE grid_blocks (
	id serial PRIMARY KEY,
	clock_id integer NOT NULL,
	play_block_id integer NOT NULL
);

CREATE TABLE ph (
	id serial PRIMARY KEY,
	name varchar(255) NOT NULL,
	deleted integer NOT NULL DEFAULT 0,
	filename varchar(255) NOT NULL,
	duration integer NOT NULL,
	smplsize integer NOT NULL,
	freq integer NOT NULL,
	ph_start integer NOT NULL,
	ph_stop integer NOT NULL,
	startthis integer NOT NULL,
	startnext integer NOT NULL,
	ddb_id integer NOT NULL,
	id_number varchar(50)
);

-- type 1: phonogram attributes; nick CATEGORY, ACTIVITY, ARTIST and VOCAL are read by name.
CREATE TABLE attribs (
	id serial PRIMARY KEY,
	name varchar(255) NOT NULL,
	type integer NOT NULL,
	nick varchar(50)
);

CREATE TABLE attrib_vals (
	id serial PRIMARY KEY,
	attr_id integer NOT NULL,
	name varchar(255) NOT NULL
);

CREATE TABLE ph_to_attrvals (
	ph_id integer NOT NULL,
	attrval_id integer NOT NULL,
	PRIMARY KEY (ph_id, attrval_id)
);

-- Demo data ------------------------------------------------------------------------------

INSERT INTO groups (id, str_id, name) VALUES
	(1, 'saleman', 'Sales managers'),
	(2, 'chifman', 'Chief managers'),
	(3, 'trafman', 'Traffic managers'),
	(4, NULL, 'Presenters');
INSERT INTO users (id, login, fullname, description) VALUES
	(1, 'chief', 'Anna Chief', 'Chief manager'),
	(2, 'sales', 'Boris Sales', 'Sales manager'),
	(3, 'traffic', 'Clara Traffic', 'Traffic manager'),
	(4, 'dj', 'Dmitry Presenter', NULL);
INSERT INTO user_group (user_id, group_id) VALUES (1, 2), (2, 1), (3, 3), (4, 4);

INSERT INTO schedules (id, name, path) VALUES
	(1, 'City FM', 'C:\Schedules\CityFM'),
	(2, 'Retro Radio', 'C:\Schedules\Retro');

-- One weekly grid per schedule from 2026-01-01 on, so every later date has a grid day.
INSERT INTO grids (id, schedule_id, bdate) VALUES
	(1, 1, '2026-01-01'), (2, 2, '2026-01-01');
-- Days 1..7 (Monday..Sunday) get ids grid*10 + week_day: 11..17 and 21..27.
INSERT INTO grid_days (id, grid_id, week_day)
	SELECT g * 10 + d, g, d FROM generate_series(1, 2) g, generate_series(1, 7) d;

INSERT INTO grid_clocks (id, name) VALUES
	(1, 'City day hour'), (2, 'City night hour'), (3, 'City weekend hour'),
	(4, 'Retro day hour'), (5, 'Retro night hour');
INSERT INTO play_blocks (id, name, type, b_time, dur, runtime_ms) VALUES
	(1, 'News', 2, 0, 300000, 300000),
	(2, 'Ads :15', 1, 900000, 120000, 120000),
	(3, 'Ads :45', 1, 2700000, 180000, 180000),
	(4, 'Night ads :30', 1, 1800000, 90000, 90000),
	(5, 'Weekend show', 4, 0, 600000, 600000),
	(6, 'Weekend ads :20', 1, 1200000, 120000, 120000),
	(7, 'Weekend ads :50', 1, 3000000, 120000, 120000),
	(8, 'Retro ads :10', 1, 600000, 120000, 120000),
	(9, 'Retro music', 16, 720000, 1500000, NULL),
	(10, 'Retro ads :40', 1, 2400000, 150000, 150000),
	(11, 'Retro night ads :00', 1, 0, 60000, 60000);
INSERT INTO grid_blocks (id, clock_id, play_block_id) VALUES
	(1, 1, 1), (2, 1, 2), (3, 1, 3),
	(4, 2, 4),
	(5, 3, 5), (6, 3, 6), (7, 3, 7),
	(8, 4, 8), (9, 4, 9), (10, 4, 10),
	(11, 5, 11);
-- Every hour of every day: night clock 0..5, day clock 6..23 (City FM weekends: weekend clock).
INSERT INTO grid_clock_pos (day_id, clock_id, hour_num)
	SELECT d.id,
		CASE WHEN d.grid_id = 1 THEN
			CASE WHEN h < 6 THEN 2 WHEN d.week_day >= 6 THEN 3 ELSE 1 END
		ELSE CASE WHEN h < 6 THEN 5 ELSE 4 END END,
		h
	FROM grid_days d, generate_series(0, 23) h
	ORDER BY d.id, h;

INSERT INTO ph (id, name, filename, duration, smplsize, freq, ph_start, ph_stop,
		startthis, startnext, ddb_id, id_number)
	SELECT n, 'Spot ' || n, 'D:\Audio\spot' || lpad(n::text, 2, '0') || '.wav',
		d, 16, 44100, 0, d, 0, d, 1000 + n, 'AD-' || lpad(n::text, 4, '0')
	FROM (SELECT n, (10 + 5 * (n % 6)) * 1000 AS d FROM generate_series(1, 12) n) s;
UPDATE ph SET name = v.name FROM (VALUES
	(1, 'Car dealer summer sale'), (2, 'Bank deposit'), (3, 'Pizza delivery'),
	(4, 'Furniture store'), (5, 'Mobile operator'), (6, 'Dental clinic'),
	(7, 'Concert announcement'), (8, 'Supermarket weekend'), (9, 'Insurance'),
	(10, 'Station jingle'), (11, 'Coffee house'), (12, 'Travel agency')) v(id, name)
	WHERE ph.id = v.id;

INSERT INTO attribs (id, name, type, nick) VALUES
	(1, 'Category', 1, 'CATEGORY'),
	(2, 'Activity', 1, 'ACTIVITY'),
	(3, 'Artist', 1, 'ARTIST'),
	(4, 'Vocal', 1, 'VOCAL'),
	(5, 'Tempo', 2, 'TEMPO');
INSERT INTO attrib_vals (id, attr_id, name) VALUES
	(1, 1, 'Commercial'), (2, 1, 'Announcement'), (3, 1, 'Jingle'),
	(4, 2, 'Retail'), (5, 2, 'Auto'), (6, 2, 'Finance'), (7, 2, 'Food'), (8, 2, 'Health'),
	(9, 3, 'Studio voice'), (10, 3, 'Guest voice'),
	(11, 4, 'Male'), (12, 4, 'Female'),
	(13, 5, 'Fast');
INSERT INTO ph_to_attrvals (ph_id, attrval_id) VALUES
	(1, 1), (1, 5), (1, 9), (1, 11),
	(2, 1), (2, 6), (2, 9), (2, 12),
	(3, 1), (3, 7), (3, 10), (3, 11),
	(4, 1), (4, 4), (4, 9), (4, 12),
	(5, 1), (5, 4), (5, 6), (5, 10), (5, 11), (5, 12),
	(6, 1), (6, 8), (6, 9), (6, 12),
	(7, 2), (7, 10), (7, 11),
	(8, 1), (8, 4), (8, 7), (8, 9), (8, 12),
	(9, 1), (9, 6), (9, 10), (9, 11),
	(10, 3), (10, 9), (10, 13),
	(11, 1), (11, 7), (11, 9), (11, 12),
	(12, 1), (12, 4), (12, 10), (12, 11);

-- Explicit ids were given above: move each id sequence past them.
SELECT setval('groups_id_seq', (SELECT max(id) FROM groups));
SELECT setval('users_id_seq', (SELECT max(id) FROM users));
SELECT setval('schedules_id_seq', (SELECT max(id) FROM schedules));
SELECT setval('grids_id_seq', (SELECT max(id) FROM grids));
SELECT setval('grid_days_id_seq', (SELECT max(id) FROM grid_days));
SELECT setval('grid_clocks_id_seq', (SELECT max(id) FROM grid_clocks));
SELECT setval('play_blocks_id_seq', (SELECT max(id) FROM play_blocks));
SELECT setval('grid_blocks_id_seq', (SELECT max(id) FROM grid_blocks));
SELECT setval('ph_id_seq', (SELECT max(id) FROM ph));
SELECT setval('attribs_id_seq', (SELECT max(id) FROM attribs));
SELECT setval('attrib_vals_id_seq', (SELECT max(id) FROM attrib_vals));
