<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:tractt="urn:www.vendor.example:digispot2:report-template" exclude-result-prefixes="tractt">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <tractt:field name="number">Account No.</tractt:field>
  <tractt:field name="date">Date</tractt:field>
  <tractt:field name="covenantee">Covenantee</tractt:field>
  <tractt:field name="organization">Organization</tractt:field>
  <tractt:field name="mediaplan">Media plan</tractt:field>
  <tractt:field name="sum">Sum</tractt:field>
  <tractt:field name="payed">Paid</tractt:field>
  <xsl:template match="/tractt:report">
    <html>
      <head><title>Request on account</title></head>
      <body>
        <h1>Request on account <xsl:value-of select="tractt:field[@name='number']"/></h1>
        <table>
          <tr><th align="left">Date</th><td><xsl:value-of select="tractt:field[@name='date']"/></td></tr>
          <tr><th align="left">Covenantee</th><td><xsl:value-of select="tractt:field[@name='covenantee']"/></td></tr>
          <tr><th align="left">Organization</th><td><xsl:value-of select="tractt:field[@name='organization']"/></td></tr>
          <tr><th align="left">Media plan</th><td><xsl:value-of select="tractt:field[@name='mediaplan']"/></td></tr>
          <tr><th align="left">Sum</th><td><xsl:value-of select="tractt:field[@name='sum']"/></td></tr>
          <tr><th align="left">Paid</th><td><xsl:value-of select="tractt:field[@name='payed']"/></td></tr>
        </table>
        <table border="1" cellspacing="0" cellpadding="3">
          <tr><th>Service</th><th>Spots</th><th>Price</th><th>Sum</th></tr>
          <xsl:for-each select="table/item">
            <tr>
              <td><xsl:value-of select="service"/></td>
              <td><xsl:value-of select="amount"/></td>
              <td><xsl:value-of select="price"/></td>
              <td><xsl:value-of select="sum"/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
