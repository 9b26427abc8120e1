-- The media planner plug-in's own tables (mp_*), for PostgreSQL.
-- Names are unquoted, so they fold to lower case and match the code's unquoted SQL.
-- Types follow the code's casts: int -> integer, Int16/short -> smallint, bool -> boolean,
-- DateTime -> timestamp, decimal -> numeric, byte[] -> bytea, string -> varchar/text.

-- SQL Server's GETDATE(): the current local date and time.
CREATE FUNCTION getdate() RETURNS timestamp
	LANGUAGE sql AS 'SELECT localtimestamp';

-- SQL Server's IDENT_CURRENT('table'): the last identity value generated for the table's
-- id column in any session (the seed, 1, before the first insert).
CREATE FUNCTION ident_current(table_name text) RETURNS integer
	LANGUAGE plpgsql AS $$
DECLARE result integer;
BEGIN
	EXECUTE 'SELECT last_value FROM ' || pg_get_serial_sequence(table_name, 'id') INTO result;
	RETURN result;
END $$;

CREATE TABLE mp_covenantees (
	id serial PRIMARY KEY,
	name varchar(255) NOT NULL,
	contacts text NOT NULL DEFAULT '',
	users_id integer NOT NULL,
	insertiontime timestamp NOT NULL DEFAULT getdate(),
	modificationtime timestamp NOT NULL DEFAULT getdate(),
	agency varchar(255)
);

CREATE TABLE mp_organizations (
	id serial PRIMARY KEY,
	name varchar(255) NOT NULL,
	covenantees_id integer NOT NULL
);

CREATE TABLE mp_organization_attributes (
	id serial PRIMARY KEY,
	organization_id integer NOT NULL,
	name varchar(255) NOT NULL,
	value text
);

CREATE TABLE mp_tariff_scales (
	id serial PRIMARY KEY,
	begin_date timestamp NOT NULL,
	type smallint NOT NULL,
	max_persent smallint NOT NULL,
	exchange integer NOT NULL,
	schedules_id integer NOT NULL
);

CREATE TABLE mp_base_costs (
	id serial PRIMARY KEY,
	tariff_scales_id integer NOT NULL,
	day smallint NOT NULL,
	hour smallint NOT NULL,
	date timestamp,
	cost numeric(19, 4) NOT NULL,
	show_type smallint NOT NULL
);

CREATE TABLE mp_step_tariffing_values (
	id serial PRIMARY KEY,
	tariff_scales_id integer NOT NULL,
	min_spot_duration smallint NOT NULL,
	max_spot_duration smallint NOT NULL,
	ratio numeric(18, 4) NOT NULL
);

CREATE TABLE mp_discount_types (
	id serial PRIMARY KEY,
	name varchar(255) NOT NULL,
	apply_method smallint NOT NULL
);

CREATE TABLE mp_discount_values (
	id serial PRIMARY KEY,
	name varchar(255) NOT NULL,
	tariff_scales_id integer NOT NULL,
	default_value smallint NOT NULL,
	min_value smallint NOT NULL,
	max_value smallint NOT NULL,
	apply_method smallint NOT NULL,
	type_id integer
);

CREATE TABLE mp_mediaplans (
	id serial PRIMARY KEY,
	name varchar(255) NOT NULL,
	begin_date timestamp NOT NULL,
	end_date timestamp NOT NULL,
	modify_date timestamp NOT NULL,
	status smallint NOT NULL,
	covenantees_id integer NOT NULL,
	schedules_id integer NOT NULL,
	tariff_scales_id integer NOT NULL,
	users_id integer NOT NULL,
	cost numeric(19, 4),
	releasedcost numeric(19, 4),
	payment_way smallint,
	reserv_term integer,
	reserv_from timestamp,
	prev_status smallint
);

-- A plan's used discounts, phonograms and positions go with it (DeleteMediaPlan removes the plan's row only).
CREATE TABLE mp_used_discounts (
	id serial PRIMARY KEY,
	mediaplans_id integer NOT NULL REFERENCES mp_mediaplans ON DELETE CASCADE,
	discount_values_id integer NOT NULL,
	manager_value smallint NOT NULL
);

-- One row per inner item of a phonogram; rows sharing (mediaplan_id, plan_number) form one
-- phonogram. ph_id links a host phonogram (table ph), else text and duration describe it.
CREATE TABLE mp_phonograms (
	id serial PRIMARY KEY,
	mediaplan_id integer REFERENCES mp_mediaplans ON DELETE CASCADE,
	covenantee_id integer,
	type smallint NOT NULL,
	plan_number smallint NOT NULL,
	plan_number_pos smallint NOT NULL DEFAULT 0,
	ph_id integer,
	text text,
	duration integer DEFAULT 0
);

-- One row per placement of a phonogram in a grid block on a date.
CREATE TABLE mp_positions (
	id serial PRIMARY KEY,
	mediaplans_id integer NOT NULL REFERENCES mp_mediaplans ON DELETE CASCADE,
	users_id integer NOT NULL,
	grid_blocks_id integer,
	grid_clock_pos_id integer,
	date timestamp NOT NULL,
	block_number smallint NOT NULL,
	plan_number smallint NOT NULL,
	first boolean NOT NULL DEFAULT false,
	released boolean,
	release_date timestamp,
	type integer NOT NULL DEFAULT 1,
	position integer NOT NULL DEFAULT 0,
	placementmethod integer NOT NULL DEFAULT 0,
	is_bonus boolean NOT NULL DEFAULT false,
	version integer NOT NULL DEFAULT 0
);

CREATE TABLE mp_accounts (
	id serial PRIMARY KEY,
	covenantee_id integer NOT NULL,
	organization_id integer,
	mediaplan_id integer,
	number varchar(50) NOT NULL,
	date timestamp,
	price numeric(19, 4),
	amount integer
);

CREATE TABLE mp_payments (
	id serial PRIMARY KEY,
	account_id integer NOT NULL,
	payment_date timestamp NOT NULL,
	price numeric(19, 4) NOT NULL,
	order_number varchar(50) NOT NULL DEFAULT ''
);

CREATE TABLE mp_settings (
	id serial PRIMARY KEY,
	name varchar(255) NOT NULL,
	enabled boolean NOT NULL DEFAULT true,
	value bytea NOT NULL
);

CREATE TABLE mp_closed_days (
	id serial PRIMARY KEY,
	shedule_id integer NOT NULL,
	closed_day timestamp NOT NULL
);

CREATE TABLE mp_reports (
	id serial PRIMARY KEY,
	type integer NOT NULL,
	app_type integer NOT NULL,
	is_used_app boolean NOT NULL DEFAULT false,
	xml text NOT NULL DEFAULT '',
	xslt text NOT NULL DEFAULT ''
);

-- One row per object (media plan) opened for editing; the user who holds it and since when.
CREATE TABLE mp_locks (
	id serial PRIMARY KEY,
	name varchar(255) NOT NULL UNIQUE,
	users_id integer NOT NULL,
	owner varchar(255) NOT NULL,
	begin_date timestamp NOT NULL DEFAULT getdate()
);
