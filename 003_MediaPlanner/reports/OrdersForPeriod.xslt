<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:tractt="urn:www.vendor.example:digispot2:report-template" exclude-result-prefixes="tractt">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <xsl:template match="/tractt:report">
    <html>
      <head><title>Orders for period</title></head>
      <body>
        <h1>Orders for period: <xsl:value-of select="report/schedule/name"/></h1>
        <xsl:for-each select="report/schedule/date">
          <h2><xsl:value-of select="value"/>, <xsl:value-of select="day"/></h2>
          <table border="1" cellspacing="0" cellpadding="3">
            <tr><th>Order</th><th>Client</th><th>Manager</th><th>Payer</th><th>From</th><th>To</th><th>Cost</th><th>Paid</th><th>Debt</th></tr>
            <xsl:for-each select="mediaplan">
              <tr>
                <td><xsl:value-of select="name"/></td>
                <td><xsl:value-of select="client/name"/></td>
                <td><xsl:value-of select="manager/name"/></td>
                <td><xsl:value-of select="payer/name"/></td>
                <td><xsl:value-of select="from"/></td>
                <td><xsl:value-of select="to"/></td>
                <td><xsl:value-of select="cost/full_cost"/></td>
                <td><xsl:value-of select="cost/payed"/></td>
                <td><xsl:value-of select="cost/debt"/></td>
              </tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
