#!/bin/bash
# Prints the SQL that stores the templates here: for each report type (ReportTypes) its XML and XSLT
# pair, stored in mp_reports for each application (ApplicationTypes: 0 iexplorer, 1 excel,
# 2 word) with iexplorer the active one. stubs/db/setup.sh loads its output after the schema.
set -euo pipefail
cd "$(dirname "$0")"
types=(AirCertificate RequestOnAccount CovenanteeBalance Technical MediaPlan Schedule OrdersForPeriod PlaylistForPeriod PlaceForPeriod)
{
	for i in "${!types[@]}"; do
		t="${types[$i]}"
		printf 'INSERT INTO mp_reports (type, app_type, is_used_app, xml, xslt) VALUES (%d, 0, true,\n$tpl$%s$tpl$,\n$tpl$%s$tpl$);\n' \
			"$i" "$(cat "$t.xml")" "$(cat "$t.xslt")"
	done
	echo "INSERT INTO mp_reports (type, app_type, is_used_app, xml, xslt) SELECT type, 1, false, xml, xslt FROM mp_reports WHERE app_type = 0;"
	echo "INSERT INTO mp_reports (type, app_type, is_used_app, xml, xslt) SELECT type, 2, false, xml, xslt FROM mp_reports WHERE app_type = 0;"
}
