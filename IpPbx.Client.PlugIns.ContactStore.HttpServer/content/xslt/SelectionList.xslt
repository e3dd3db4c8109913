<?xml version="1.0" encoding="utf-8"?>
<!-- Search result (SelectionListContentData): one row per ContactDataUIItem with the contact's main fields under
     their labels, the selection and the plug-in actions. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="Common.xslt"/>
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <xsl:template match="/">
    <html>
      <xsl:call-template name="head"><xsl:with-param name="title" select="'Contacts'"/></xsl:call-template>
      <body>
        <h1>Contacts for "<xsl:value-of select="/*/SearchText"/>"</h1>
        <xsl:call-template name="status"/>
        <xsl:call-template name="searchForm"/>
        <p class="count"><xsl:value-of select="count(/*/ContactList/ContactDataUIItem)"/> contact(s)</p>
        <table border="1">
          <xsl:for-each select="/*/ContactList/ContactDataUIItem">
            <xsl:variable name="c" select="Contact"/>
            <tr>
              <xsl:if test="Selected = 'true'"><xsl:attribute name="class">selected</xsl:attribute></xsl:if>
              <td>
                <form method="post" action="{$base}selectItem">
                  <input type="hidden" name="id" value="{$c/EntryID}"/>
                  <input type="submit" value="Select"/>
                </form>
              </td>
              <td class="contact">
                <xsl:call-template name="field"><xsl:with-param name="label" select="$c/Label_DisplayName"/><xsl:with-param name="value" select="$c/DisplayName"/></xsl:call-template>
                <xsl:call-template name="field"><xsl:with-param name="label" select="$c/Label_Company"/><xsl:with-param name="value" select="$c/Company"/></xsl:call-template>
                <xsl:call-template name="field"><xsl:with-param name="label" select="$c/Label_Phonebusiness"/><xsl:with-param name="value" select="$c/Phonebusiness"/></xsl:call-template>
                <xsl:call-template name="field"><xsl:with-param name="label" select="$c/Label_Phonemobile"/><xsl:with-param name="value" select="$c/Phonemobile"/></xsl:call-template>
                <xsl:call-template name="field"><xsl:with-param name="label" select="$c/Label_EMail"/><xsl:with-param name="value" select="$c/EMail"/></xsl:call-template>
              </td>
              <td class="actions">
                <xsl:for-each select="Actions/*">
                  <a href="{Url}"><xsl:if test="IconUrl"><img src="{IconUrl}" alt=""/></xsl:if><xsl:value-of select="Caption"/></a><xsl:text> </xsl:text>
                </xsl:for-each>
              </td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>

  <xsl:template name="field">
    <xsl:param name="label"/>
    <xsl:param name="value"/>
    <xsl:if test="string($value)">
      <div><xsl:value-of select="$label"/>: <xsl:value-of select="$value"/></div>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
