<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:tractt="urn:www.vendor.example:digispot2:report-template" exclude-result-prefixes="tractt">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <tractt:field name="schedule">Schedule</tractt:field>
  <tractt:field name="analys-date">Date</tractt:field>
  <tractt:field name="total-released">Released</tractt:field>
  <tractt:field name="total-not-released">Not released</tractt:field>
  <xsl:template match="/tractt:report">
    <html>
      <head><title>Technical report</title></head>
      <body>
        <h1>Technical report <xsl:value-of select="tractt:field[@name='schedule']"/></h1>
        <table>
          <tr><th align="left">Date</th><td><xsl:value-of select="tractt:field[@name='analys-date']"/></td></tr>
          <tr><th align="left">Released</th><td><xsl:value-of select="tractt:field[@name='total-released']"/></td></tr>
          <tr><th align="left">Not released</th><td><xsl:value-of select="tractt:field[@name='total-not-released']"/></td></tr>
        </table>
        <table border="1" cellspacing="0" cellpadding="3">
          <tr><th>Date</th><th>Spot</th><th>Released</th><th>Release time</th></tr>
          <xsl:for-each select="tractt:vendor-data/report-data/tractt:item">
            <tr>
              <td><xsl:value-of select="date"/></td>
              <td><xsl:value-of select="roll"/></td>
              <td><xsl:value-of select="released"/></td>
              <td><xsl:value-of select="releasedDate"/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
