<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:tractt="urn:www.vendor.example:digispot2:report-template" exclude-result-prefixes="tractt">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <xsl:template match="/tractt:report">
    <html>
      <head><title>Placement for period</title></head>
      <body>
        <h1>Placement for period: <xsl:value-of select="report/schedule/name"/></h1>
        <xsl:for-each select="report/schedule/date">
          <h2><xsl:value-of select="value"/>, <xsl:value-of select="day"/></h2>
          <table border="1" cellspacing="0" cellpadding="3">
            <tr><th>Order</th><th>Spot</th><th>Position</th><th>Plan number</th><th>Airings</th><th>Airings in period</th><th>Seconds in period</th><th>In play list</th></tr>
            <xsl:for-each select="mediaplan/spot">
              <tr>
                <td><xsl:value-of select="../name"/></td>
                <td><xsl:value-of select="name"/></td>
                <td><xsl:value-of select="position"/></td>
                <td><xsl:value-of select="out_time/block_pos"/></td>
                <td><xsl:value-of select="exit_count"/></td>
                <td><xsl:value-of select="exit_count_by_period"/></td>
                <td><xsl:value-of select="time_study_by_period"/></td>
                <td><xsl:value-of select="exit_in_play_list_by_period"/></td>
              </tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
