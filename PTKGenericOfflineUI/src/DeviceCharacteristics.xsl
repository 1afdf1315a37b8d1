<?xml version="1.0" encoding="UTF-8"?>
<!-- Device characteristics of the identification page: the DDXMLCharacteristics of the identity data,
     wrapped in ISO15745Profile/ProfileBody/DeviceFunction. Each group under DeviceFunction becomes a
     titled table, each of its entries a row of name and value (attributes name/value, else the
     element name and its text). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns:d="http://www.zallanex-electric.com" exclude-result-prefixes="d">
  <xsl:output method="html" encoding="UTF-8" indent="yes"/>

  <xsl:template match="/">
    <html>
      <head>
        <link rel="stylesheet" type="text/css" href="Catalogue.css"/>
      </head>
      <body>
        <xsl:apply-templates select="d:ISO15745Profile/d:ProfileBody/d:DeviceFunction/*"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="*">
    <h3><xsl:call-template name="name"/></h3>
    <table>
      <xsl:for-each select="*">
        <tr>
          <td class="name"><xsl:call-template name="name"/></td>
          <td class="value">
            <xsl:choose>
              <xsl:when test="@value"><xsl:value-of select="@value"/></xsl:when>
              <xsl:otherwise><xsl:value-of select="."/></xsl:otherwise>
            </xsl:choose>
          </td>
        </tr>
      </xsl:for-each>
    </table>
  </xsl:template>

  <xsl:template name="name">
    <xsl:choose>
      <xsl:when test="@name"><xsl:value-of select="@name"/></xsl:when>
      <xsl:otherwise><xsl:value-of select="local-name()"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
