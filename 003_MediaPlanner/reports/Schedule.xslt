<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:tractt="urn:www.vendor.example:digispot2:report-template" exclude-result-prefixes="tractt">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <tractt:field name="schedule">Schedule</tractt:field>
  <tractt:field name="begin-date">From</tractt:field>
  <tractt:field name="end-date">To</tractt:field>
  <tractt:field name="occupation">Occupation</tractt:field>
  <xsl:template match="/tractt:report">
    <html>
      <head><title>Schedule</title></head>
      <body>
        <h1>Schedule <xsl:value-of select="tractt:field[@name='schedule']"/></h1>
        <table>
          <tr><th align="left">From</th><td><xsl:value-of select="tractt:field[@name='begin-date']"/></td></tr>
          <tr><th align="left">To</th><td><xsl:value-of select="tractt:field[@name='end-date']"/></td></tr>
          <tr><th align="left">Occupation</th><td><xsl:value-of select="tractt:field[@name='occupation']"/></td></tr>
        </table>
        <table border="1" cellspacing="0" cellpadding="3">
          <tr><th>Date</th><th>Time</th><th>Media plan</th><th>Covenantee</th><th>Spot</th><th>Duration, s</th></tr>
          <xsl:for-each select="table/item">
            <tr>
              <td><xsl:value-of select="date"/></td>
              <td><xsl:value-of select="time"/></td>
              <td><xsl:value-of select="mediaplan"/></td>
              <td><xsl:value-of select="covenantee"/></td>
              <td><xsl:value-of select="spot"/></td>
              <td><xsl:value-of select="duration"/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
