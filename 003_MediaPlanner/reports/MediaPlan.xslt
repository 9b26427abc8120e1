<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:tractt="urn:www.vendor.example:digispot2:report-template" exclude-result-prefixes="tractt">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <tractt:field name="name">Media plan</tractt:field>
  <tractt:field name="covenantee">Covenantee</tractt:field>
  <tractt:field name="schedule">Schedule</tractt:field>
  <tractt:field name="manager">Manager</tractt:field>
  <tractt:field name="begin-date">From</tractt:field>
  <tractt:field name="end-date">To</tractt:field>
  <tractt:field name="version">Version</tractt:field>
  <tractt:field name="spots">Spots</tractt:field>
  <tractt:field name="cost">Cost</tractt:field>
  <xsl:template match="/tractt:report">
    <html>
      <head><title>Media plan</title></head>
      <body>
        <h1>Media plan <xsl:value-of select="tractt:field[@name='name']"/></h1>
        <table>
          <tr><th align="left">Covenantee</th><td><xsl:value-of select="tractt:field[@name='covenantee']"/></td></tr>
          <tr><th align="left">Schedule</th><td><xsl:value-of select="tractt:field[@name='schedule']"/></td></tr>
          <tr><th align="left">Manager</th><td><xsl:value-of select="tractt:field[@name='manager']"/></td></tr>
          <tr><th align="left">From</th><td><xsl:value-of select="tractt:field[@name='begin-date']"/></td></tr>
          <tr><th align="left">To</th><td><xsl:value-of select="tractt:field[@name='end-date']"/></td></tr>
          <tr><th align="left">Version</th><td><xsl:value-of select="tractt:field[@name='version']"/></td></tr>
          <tr><th align="left">Spots</th><td><xsl:value-of select="tractt:field[@name='spots']"/></td></tr>
          <tr><th align="left">Cost</th><td><xsl:value-of select="tractt:field[@name='cost']"/></td></tr>
        </table>
        <table border="1" cellspacing="0" cellpadding="3">
          <tr><th>Date</th><th>Time</th><th>Block</th><th>Spot</th><th>Duration, s</th></tr>
          <xsl:for-each select="table/item">
            <tr>
              <td><xsl:value-of select="date"/></td>
              <td><xsl:value-of select="time"/></td>
              <td><xsl:value-of select="block"/></td>
              <td><xsl:value-of select="spot"/></td>
              <td><xsl:value-of select="duration"/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
