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
