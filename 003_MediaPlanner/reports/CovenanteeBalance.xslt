<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:tractt="urn:www.vendor.example:digispot2:report-template" exclude-result-prefixes="tractt">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <tractt:field name="covenantee">Covenantee</tractt:field>
  <tractt:field name="accounts-sum">Accounts</tractt:field>
  <tractt:field name="payments-sum">Payments</tractt:field>
  <tractt:field name="balance">Balance</tractt:field>
  <xsl:template match="/tractt:report">
    <html>
      <head><title>Covenantee balance</title></head>
      <body>
        <h1>Covenantee balance <xsl:value-of select="tractt:field[@name='covenantee']"/></h1>
        <table>
          <tr><th align="left">Accounts</th><td><xsl:value-of select="tractt:field[@name='accounts-sum']"/></td></tr>
          <tr><th align="left">Payments</th><td><xsl:value-of select="tractt:field[@name='payments-sum']"/></td></tr>
          <tr><th align="left">Balance</th><td><xsl:value-of select="tractt:field[@name='balance']"/></td></tr>
        </table>
        <table border="1" cellspacing="0" cellpadding="3">
          <tr><th>Account No.</th><th>Date</th><th>Media plan</th><th>Sum</th><th>Paid</th><th>Debt</th></tr>
          <xsl:for-each select="table/item">
            <tr>
              <td><xsl:value-of select="number"/></td>
              <td><xsl:value-of select="date"/></td>
              <td><xsl:value-of select="mediaplan"/></td>
              <td><xsl:value-of select="sum"/></td>
              <td><xsl:value-of select="payed"/></td>
              <td><xsl:value-of select="debt"/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
