<?xml version="1.0" encoding="UTF-8"?>
<!-- The mini window's entry page. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="UTF-8"/>
  <xsl:template match="/DataToDisplay">
    <html>
      <head>
        <style type="text/css">
          body { font-family: sans-serif; font-size: 9pt; margin: 2px; }
          .H { font-weight: bold; }
          .F { font-style: italic; }
        </style>
      </head>
      <body>
        <xsl:apply-templates/>
      </body>
    </html>
  </xsl:template>
  <xsl:template match="EOB">
    <br/><xsl:apply-templates/>
  </xsl:template>
  <xsl:template match="img">
    <xsl:copy-of select="."/>
  </xsl:template>
  <xsl:template match="*">
    <span class="{name()}"><xsl:apply-templates/></span>
  </xsl:template>
</xsl:stylesheet>
