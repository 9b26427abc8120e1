-- Stand-in for a station's working data in the plug-in's own tables (mp_*): the demo seed
-- the plug-in needs to work (tariff scales with base costs and step tariffing, discount
-- types and values, a covenantee with an organization). Loaded after stubs/db/host.sql.
-- Enum-like columns use value 0 (day 10 = any day).

INSERT INTO mp_tariff_scales (id, begin_date, type, max_persent, exchange, schedules_id) VALUES
	(1, '2026-01-01', 0, 30, 100, 1),
	(2, '2026-01-01', 0, 25, 100, 2);

-- Cost per second of airtime for any day: night hours cheaper.
INSERT INTO mp_base_costs (tariff_scales_id, day, hour, date, cost, show_type)
	SELECT s, 10, h, '2026-01-01', CASE WHEN h < 6 THEN 1.00 ELSE 2.50 END, 0
	FROM generate_series(1, 2) s, generate_series(0, 23) h
	ORDER BY s, h;

-- A step holds its minimum and not its maximum (StepTariffingItem.IsBorder), in whole seconds.
INSERT INTO mp_step_tariffing_values (tariff_scales_id, min_spot_duration, max_spot_duration, ratio) VALUES
	(1, 0, 16, 1.2), (1, 16, 31, 1.0), (1, 31, 61, 0.9),
	(2, 0, 31, 1.0), (2, 31, 61, 0.9);

INSERT INTO mp_discount_types (id, name, apply_method) VALUES
	(1, 'Agency commission', 0);

INSERT INTO mp_discount_values (name, tariff_scales_id, default_value, min_value, max_value, apply_method, type_id) VALUES
	('Volume discount', 1, 5, 0, 15, 0, NULL),
	('Agency commission', 1, 10, 0, 15, 0, 1),
	('Volume discount', 2, 5, 0, 10, 0, NULL);

INSERT INTO mp_covenantees (id, name, contacts, users_id, agency) VALUES
	(1, 'Demo Motors', 'ul. Lenina 1, +7 000 000-00-00', 2, NULL);

INSERT INTO mp_organizations (id, name, covenantees_id) VALUES
	(1, 'Demo Motors LLC', 1);

INSERT INTO mp_organization_attributes (organization_id, name, value) VALUES
	(1, 'INN', '7700000000'),
	(1, 'Address', 'ul. Lenina 1');

SELECT setval('mp_tariff_scales_id_seq', (SELECT max(id) FROM mp_tariff_scales));
SELECT setval('mp_discount_types_id_seq', (SELECT max(id) FROM mp_discount_types));
SELECT setval('mp_covenantees_id_seq', (SELECT max(id) FROM mp_covenantees));
SELECT setval('mp_organizations_id_seq', (SELECT max(id) FROM mp_organizations));

-- A media plan of Demo Motors on City FM over the two weeks after 2026-12-13: two spots of the
-- host's ph table (plan numbers 1, 2) and a direct inclusion (3, text, duration in seconds), placed
-- on weekday mornings and evenings of the first week (type 1 advertisement blocks; position =
-- the ad block's index within its hour, block_number = the order within the block), with a bill
-- and a part payment.
INSERT INTO mp_mediaplans (id, name, begin_date, end_date, modify_date, status, covenantees_id,
		schedules_id, tariff_scales_id, users_id, cost, releasedcost, payment_way) VALUES
	(1, 'Winter sale', '2026-12-14', '2026-12-27', '2026-12-13 10:00', 2, 1, 1, 1, 2, 371.88, NULL, 2);

INSERT INTO mp_phonograms (mediaplan_id, covenantee_id, type, plan_number, plan_number_pos, ph_id, text, duration) VALUES
	(1, 1, 0, 1, 1, 1, NULL, 0),
	(1, 1, 0, 2, 1, 2, NULL, 0),
	(1, 1, 1, 3, 1, NULL, 'Demo Motors: winter tyres at half price', 20);

INSERT INTO mp_positions (mediaplans_id, users_id, grid_blocks_id, grid_clock_pos_id, date,
		block_number, plan_number, type, position, version)
	SELECT 1, 2, CASE WHEN p.h = 8 THEN 2 ELSE 3 END, c.id, d + make_interval(hours => p.h),
		1, p.n, 1, CASE WHEN p.h = 8 THEN 0 ELSE 1 END, 0
	FROM generate_series('2026-12-14'::timestamp, '2026-12-18', '1 day') d,
		(VALUES (8, 1), (18, 2)) p(h, n),
		grid_clock_pos c
	WHERE c.day_id = 10 + extract(isodow FROM d)::int AND c.hour_num = p.h;

INSERT INTO mp_accounts (id, covenantee_id, organization_id, mediaplan_id, number, date, price, amount) VALUES
	(1, 1, 1, 1, 'A-0001', '2026-12-13', 371.88, 10);

INSERT INTO mp_payments (account_id, payment_date, price, order_number) VALUES
	(1, '2026-12-13', 200, 'PO-17');

SELECT setval('mp_mediaplans_id_seq', (SELECT max(id) FROM mp_mediaplans));
SELECT setval('mp_accounts_id_seq', (SELECT max(id) FROM mp_accounts));
