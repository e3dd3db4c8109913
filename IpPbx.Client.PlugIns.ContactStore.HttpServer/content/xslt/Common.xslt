<?xml version="1.0" encoding="utf-8"?>
<!-- Parts shared by the page templates. Every page model derives from GeneralPageContentData. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:variable name="base" select="concat('/', /*/ApplicationName, '/')"/>

  <xsl:template name="head">
    <xsl:param name="title"/>
    <head>
      <xsl:value-of select="/*/HeadTags" disable-output-escaping="yes"/>
      <meta charset="utf-8"/>
      <link rel="stylesheet" href="{$base}files/style.css"/>
      <title><xsl:value-of select="$title"/></title>
    </head>
  </xsl:template>

  <!-- Line, LDAP server, skin and instance, the message of the page and the result of a plug-in action. -->
  <xsl:template name="status">
    <p class="status">Line <xsl:value-of select="/*/LineNumber"/>
      | LDAP <xsl:value-of select="/*/LDAPHost"/>:<xsl:value-of select="/*/LDAPPort"/>
      | Server <xsl:value-of select="/*/ServerName"/>:<xsl:value-of select="/*/ServerPort"/>
      | Skin <xsl:value-of select="/*/SkinVersion"/>
      <xsl:if test="string(/*/InstanceID)"> | Instance <xsl:value-of select="/*/InstanceID"/></xsl:if>
    </p>
    <xsl:if test="/*/MessageNumber != 'None'">
      <p class="message {/*/MessageType}"><xsl:value-of select="/*/MessageType"/>: <xsl:value-of select="/*/MessageNumber"/></p>
    </xsl:if>
    <xsl:if test="/*/ActionResult">
      <p class="actionResult">Action <xsl:value-of select="/*/ActionResult/ActionName"/>:
        success <xsl:value-of select="/*/ActionResult/Success"/>,
        code <xsl:value-of select="/*/ActionResult/ResultCode"/>,
        <xsl:value-of select="/*/ActionResult/Message"/></p>
    </xsl:if>
  </xsl:template>

  <xsl:template name="searchForm">
    <form method="post" action="{$base}search">
      <input type="text" name="searchText" value="{/*/SearchText}"/>
      <input type="submit" value="Search"/>
    </form>
    <xsl:if test="not(/*/BackButtonDisabled = 'true')">
      <p><a href="{$base}">Start</a> | <a href="{$base}showSettings">Settings</a></p>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
