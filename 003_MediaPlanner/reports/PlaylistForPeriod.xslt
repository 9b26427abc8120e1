<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:tractt="urn:www.vendor.example:digispot2:report-template" exclude-result-prefixes="tractt">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <xsl:template match="/tractt:report">
    <html>
      <head><title>Playlist for period</title></head>
      <body>
        <h1>Playlist for period: <xsl:value-of select="report/schedule/name"/></h1>
        <xsl:for-each select="report/schedule/date">
          <h2><xsl:value-of select="value"/>, <xsl:value-of select="day"/></h2>
          <table border="1" cellspacing="0" cellpadding="3">
            <tr><th>Begin</th><th>End</th><th>Spot</th><th>Length, s</th><th>Order</th><th>Client</th><th>File</th></tr>
            <xsl:for-each select="mediaplan/spot">
              <tr>
                <td><xsl:value-of select="out_time/begin"/></td>
                <td><xsl:value-of select="out_time/end"/></td>
                <td><xsl:value-of select="name"/></td>
                <td><xsl:value-of select="really_length"/></td>
                <td><xsl:value-of select="../name"/></td>
                <td><xsl:value-of select="../client/name"/></td>
                <td><xsl:value-of select="out_time/attach"/></td>
              </tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
