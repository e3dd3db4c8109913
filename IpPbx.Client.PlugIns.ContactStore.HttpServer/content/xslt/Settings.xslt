<?xml version="1.0" encoding="utf-8"?>
<!-- LDAP settings (SettingsPageContentData): the form posts saveSettings with the names OnSaveOptions reads. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="Common.xslt"/>
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <xsl:template match="/">
    <xsl:variable name="d" select="/*"/>
    <html>
      <xsl:call-template name="head"><xsl:with-param name="title" select="'Settings'"/></xsl:call-template>
      <body>
        <h1>Settings</h1>
        <xsl:call-template name="status"/>
        <xsl:if test="$d/CloudConnectorActive = 'true'">
          <p>Remote connector active (LDAP settings may be changed: <xsl:value-of select="$d/LDAPEnabledWhenCloudActive"/>)</p>
        </xsl:if>
        <form method="post" action="{$base}saveSettings">
          <p>LDAP server[:port] <input type="text" name="ldapConnection" value="{$d/LDAPServerAndPort}"/></p>
          <p>Base DN <input type="text" name="ldapBaseDN" value="{$d/LDAPBaseDN}"/></p>
          <p>User <input type="text" name="ldapUsername" value="{$d/LDAPUsername}"/></p>
          <p>Password <input type="password" name="ldapPW" value="{$d/LDAPPassword}"/></p>
          <p>Authentication <xsl:value-of select="$d/AuthenticationTypes"/></p>
          <p><input type="checkbox" name="LDAPEnabled"><xsl:if test="$d/LDAPEnabled = 'true'"><xsl:attribute name="checked">checked</xsl:attribute></xsl:if></input> LDAP settings shown</p>
          <p><input type="checkbox" name="LoginEnabled"><xsl:if test="$d/LoginEnabled = 'true'"><xsl:attribute name="checked">checked</xsl:attribute></xsl:if></input> Login settings shown</p>
          <input type="submit" value="Save"/>
        </form>
        <p><a href="{$base}resetSettings">Reset</a> | <a href="{$base}closeSettings">Close</a></p>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
