<?xml version="1.0" encoding="UTF-8"?>
<!-- The main window's entry page: the LEFT-BLOCK beside the RIGHT-BLOCK, whose styles XSLStylesheet edits. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="UTF-8"/>
  <xsl:template match="/DataToDisplay">
    <html>
      <head>
        <style type="text/css">
          body { font-family: sans-serif; font-size: 10pt; }
          h2 { font-size: 14pt; margin: 0 0 6px 0; }
          .MARKED { background-color: #ffff99; }
          .TITLE { font-weight: bold; border-bottom: 1px solid #060f67; }
          .TOP-BLOCK { border: 1px solid #060f67; padding: 4px; margin-bottom: 6px; }
          .F { font-style: italic; }
          .TI { color: #808080; }
        </style>
      </head>
      <body>
        <xsl:apply-templates/>
      </body>
    </html>
  </xsl:template>
  <xsl:template match="LEFT-BLOCK">
    <div id="LEFT-BLOCK" style="float:left;width:68%;"><xsl:apply-templates/></div>
  </xsl:template>
  <xsl:template match="RIGHT-BLOCK">
    <div id="RIGHT-BLOCK" style="float:right;width:30%;"><xsl:apply-templates/></div>
  </xsl:template>
  <xsl:template match="MEDIA-BLOCK">
    <div id="MEDIA-BLOCK" style="width:100%;overflow:hidden;"><xsl:apply-templates/></div>
  </xsl:template>
  <xsl:template match="TRANSLATIONS-BLOCK">
    <div id="TRANSLATIONS-BLOCK" style="width:100%;overflow:hidden;"><xsl:apply-templates/></div>
  </xsl:template>
  <xsl:template match="PHRASES-BLOCK">
    <div id="PHRASES-BLOCK" style="width:100%;overflow:hidden;"><xsl:apply-templates/></div>
  </xsl:template>
  <xsl:template match="MEDIA-TITLE|TRANSLATIONS-TITLE|PHRASES-TITLE">
    <div class="TITLE"><xsl:apply-templates/></div>
  </xsl:template>
  <xsl:template match="P-BLOCK|F-BLOCK">
    <div><span class="{name()}"><xsl:apply-templates/></span></div>
  </xsl:template>
  <xsl:template match="TOP-BLOCK">
    <div class="TOP-BLOCK"><xsl:apply-templates/></div>
  </xsl:template>
  <!-- The heading is shown by H2 inside the LEFT-BLOCK; a user keyword has only its H. -->
  <xsl:template match="DataToDisplay/H">
    <xsl:if test="not(../LEFT-BLOCK/H2)"><h2><xsl:apply-templates/></h2></xsl:if>
  </xsl:template>
  <xsl:template match="H2">
    <h2><xsl:apply-templates/></h2>
  </xsl:template>
  <xsl:template match="*[contains(name(), '-MARKED')]">
    <span class="MARKED"><xsl:apply-templates/></span>
  </xsl:template>
  <xsl:template match="SEARCHED">
    <span class="SEARCHED"><xsl:apply-templates/></span>
  </xsl:template>
  <xsl:template match="BR|EOB">
    <br/>
  </xsl:template>
  <xsl:template match="TAB">
    <xsl:text>&#160;&#160;&#160;&#160;</xsl:text>
  </xsl:template>
  <xsl:template match="img">
    <xsl:copy-of select="."/>
  </xsl:template>
  <xsl:template match="*">
    <span class="{name()}"><xsl:apply-templates/></span>
  </xsl:template>
</xsl:stylesheet>
