<?xml version="1.0" encoding="utf-8"?>
<!-- Start page (GeneralPageContentData): status, message and the search form. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="Common.xslt"/>
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <xsl:template match="/">
    <html>
      <xsl:call-template name="head"><xsl:with-param name="title" select="'Contact search'"/></xsl:call-template>
      <body>
        <h1>Contact search</h1>
        <xsl:call-template name="status"/>
        <xsl:call-template name="searchForm"/>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
