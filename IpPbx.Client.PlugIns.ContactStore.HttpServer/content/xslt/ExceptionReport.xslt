<?xml version="1.0" encoding="utf-8"?>
<!-- Error page in debug mode (ExceptionReportPageContent): exception type, message and stack trace. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="Common.xslt"/>
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <xsl:template match="/">
    <html>
      <xsl:call-template name="head"><xsl:with-param name="title" select="'Error'"/></xsl:call-template>
      <body>
        <h1>Error</h1>
        <xsl:call-template name="status"/>
        <p class="exceptionType"><xsl:value-of select="/*/ExceptionType"/></p>
        <p class="exceptionMessage"><xsl:value-of select="/*/Message"/></p>
        <pre><xsl:value-of select="/*/StackTrace"/></pre>
        <p><a href="{$base}">Start</a></p>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
