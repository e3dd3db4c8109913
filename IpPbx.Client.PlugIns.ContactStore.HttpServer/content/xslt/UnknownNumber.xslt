<?xml version="1.0" encoding="utf-8"?>
<!-- Caller not found (SelectionListContentData without contacts): the number and the search form. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="Common.xslt"/>
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <xsl:template match="/">
    <html>
      <xsl:call-template name="head"><xsl:with-param name="title" select="'Unknown number'"/></xsl:call-template>
      <body>
        <h1>Unknown number</h1>
        <p class="number"><xsl:value-of select="/*/SearchText"/></p>
        <xsl:call-template name="status"/>
        <xsl:call-template name="searchForm"/>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
