/*
 * Loads one XML document at construction, first from a file under the Resources folder on disk and
 * otherwise from a Unity Resources text asset, and keeps it in xmlDoc. Each read method walks a
 * fixed element path in that document, builds one data object per matching element from its child
 * nodes' text, and returns a dictionary keyed by a string ID. The caller picks the reader that
 * matches the file's layout, so one instance serves one file. A missing child node, an unparsable
 * number or a repeated key throws out of the reader instead of being skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.IO;

class XMLUtils
{
    /// <summary>
    /// Base name without extension; the disk lookup appends ".xml", while the Resources fallback
    /// uses it as is.
    /// </summary>
    public string fileName;
    XmlDocument xmlDoc;

    public XMLUtils(string fileName)
    {
        // fileName has to be assigned before loadXML runs, because both of its lookups build their
        // path from this field.
        this.fileName = fileName; xmlDoc = loadXML();
        System.Console.WriteLine("XMLUtils] : ClassLoaded Success");
    }
    /// <summary>
    /// Parses every characters/character element into a CData, converting numeric children with
    /// int.Parse, and keys it by cId; a repeated cId makes Dictionary.Add throw, and text such as
    /// "12a" in cHp throws FormatException. The -1 and 1 arguments are fixed for every record, not
    /// read from the file.
    /// </summary>
    public Dictionary<string, CData> readCInitInfoXml()
    {
        if(xmlDoc != null)
        {
            var defaultInfoList = new Dictionary<string, CData>();
            foreach(XmlElement listElement in xmlDoc.SelectNodes("characters/character"))
            {
                var characterData = new CData(
                    -1,
                    listElement.SelectSingleNode("cId").InnerText,
                    listElement.SelectSingleNode("cName").InnerText,
                    listElement.SelectSingleNode("cActionPrefab").InnerText,
                    listElement.SelectSingleNode("cStatusPrefab").InnerText,
                    int.Parse(listElement.SelectSingleNode("cClass").InnerText),
                    int.Parse(listElement.SelectSingleNode("cGrade").InnerText),
                    int.Parse(listElement.SelectSingleNode("cType").InnerText),
                    int.Parse(listElement.SelectSingleNode("cMaxLevel").InnerText),
                    1,
                    int.Parse(listElement.SelectSingleNode("cExp").InnerText),
                    int.Parse(listElement.SelectSingleNode("cHp").InnerText),
                    int.Parse(listElement.SelectSingleNode("cMana").InnerText),
                    listElement.SelectSingleNode("cSkill").InnerText,
                    listElement.SelectSingleNode("cPassiveSkill").InnerText,
                    int.Parse(listElement.SelectSingleNode("cAttack").InnerText),
                    int.Parse(listElement.SelectSingleNode("cDefence").InnerText),
                    int.Parse(listElement.SelectSingleNode("cAvoidance").InnerText),
                    -1,
                    int.Parse(listElement.SelectSingleNode("cCost").InnerText),
                    int.Parse(listElement.SelectSingleNode("cRuby").InnerText),
                    int.Parse(listElement.SelectSingleNode("cDiamond").InnerText),
                    int.Parse(listElement.SelectSingleNode("cIsHero").InnerText)
                );
                Debug.Log("XMLUtils - readCInitInfoXml()] : 캐릭터로딩 : " + characterData.toString());
                defaultInfoList.Add(characterData.cId, characterData);
            }
            return defaultInfoList;
        }
        return null;
    }

    /// <summary>
    /// Reads the same characters/character path as readCInitInfoXml with a different child set: it
    /// passes null where that method passes cPassiveSkill, takes cDropItems as raw text, adds
    /// cIsBoss, and reads no cCost, cRuby or cDiamond.
    /// </summary>
    public Dictionary<string, CData> readMInitInfoXml()
    {
        if(xmlDoc != null)
        {
            var defaultInfoList = new Dictionary<string, CData>();
            foreach(XmlElement listElement in xmlDoc.SelectNodes("characters/character"))
            {
                var characterData = new CData(
                    -1,
                    listElement.SelectSingleNode("cId").InnerText,
                    listElement.SelectSingleNode("cName").InnerText,
                    listElement.SelectSingleNode("cActionPrefab").InnerText,
                    listElement.SelectSingleNode("cStatusPrefab").InnerText,
                    int.Parse(listElement.SelectSingleNode("cClass").InnerText),
                    int.Parse(listElement.SelectSingleNode("cGrade").InnerText),
                    int.Parse(listElement.SelectSingleNode("cType").InnerText),
                    int.Parse(listElement.SelectSingleNode("cMaxLevel").InnerText),
                    1,
                    int.Parse(listElement.SelectSingleNode("cExp").InnerText),
                    int.Parse(listElement.SelectSingleNode("cHp").InnerText),
                    int.Parse(listElement.SelectSingleNode("cMana").InnerText),
                    listElement.SelectSingleNode("cSkill").InnerText,
                    null,
                    int.Parse(listElement.SelectSingleNode("cAttack").InnerText),
                    int.Parse(listElement.SelectSingleNode("cDefence").InnerText),
                    int.Parse(listElement.SelectSingleNode("cAvoidance").InnerText),
                    -1,
                    listElement.SelectSingleNode("cDropItems").InnerText,
                    int.Parse(listElement.SelectSingleNode("cIsBoss").InnerText),
                    int.Parse(listElement.SelectSingleNode("cIsHero").InnerText)
                );
                Debug.Log("XMLUtils - readCInitInfoXml()] : 캐릭터로딩 : " + characterData.toString());
                defaultInfoList.Add(characterData.cId, characterData);
            }
            return defaultInfoList;
        }
        return null;
    }

    /// <summary>
    /// Always returns a document and also assigns the field; when neither source exists the
    /// document stays empty, so each reader's SelectNodes finds nothing and it returns an empty
    /// dictionary.
    /// </summary>
    private XmlDocument loadXML()
    {
        Debug.Log("XMLUtils - loadXML()] : loadXMLFromAsset");
        xmlDoc = new XmlDocument();
        // With no resolver, LoadXml does not fetch external DTDs or entities the XML refers to.
        xmlDoc.XmlResolver = null;
        // A file on disk wins over the Resources asset; for fileName "stage" the path checked ends
        // in /Resources/stage.xml.
        if(File.Exists(getPath(fileName+".xml")))
        {
            xmlDoc.LoadXml(File.ReadAllText(getPath(fileName+".xml")));
            return xmlDoc;
        }else
        {
            Debug.Log("XMLUtils - loadXML()] : xml 로딩 : " + fileName);
            // Resources.Load takes the path without extension, which is why ".xml" is not appended
            // here.
            TextAsset xmlData = Resources.Load(fileName) as TextAsset;
            if(xmlData != null)
            {
                xmlDoc.LoadXml(xmlData.text);
            }
            else
            {
                Debug.Log("XMLUtils - loadXML()] : File Not Found - " + fileName);
            }     
        }
        return xmlDoc;
    }

    private string getPath(string fileName)
    {
        // In the editor Application.dataPath is the Assets folder, so this resolves to
        // Assets/Resources/ plus the given name.
        return Application.dataPath+"/Resources/"+fileName;
    }

    /// <summary>
    /// Maps each characters/mixInfo element's fromCId to its MixedCharacterData, so one source ID
    /// can map to only one target; a second element with the same fromCId throws on Add.
    /// </summary>
    public Dictionary<string, MixedCharacterData> readCMixInfoXml()
    {
        if(xmlDoc != null)
        {
            var mixedDefaultInfoList = new Dictionary<string, MixedCharacterData>();
            foreach(XmlElement listElement in xmlDoc.SelectNodes("characters/mixInfo"))
            {
                var characterData = new MixedCharacterData(
                    listElement.SelectSingleNode("fromCId").InnerText,
                    listElement.SelectSingleNode("toCId").InnerText
                );
                Debug.Log("XMLUtils - readCMixInfoXml()] : " + characterData.toString());
                mixedDefaultInfoList.Add(characterData.fromCId, characterData);
            }
            return mixedDefaultInfoList;
        }
        return null;
    }

    public Dictionary<string, StageData> readStageMListXml()
    {
        if(xmlDoc != null)
        {
            var stageMonsterList = new Dictionary<string, StageData >();
            foreach(XmlElement listElement in xmlDoc.SelectNodes("stages/stage"))
            {
                var stageData = new StageData(
                    int.Parse(listElement.SelectSingleNode("round").InnerText),
                    listElement.SelectSingleNode("field").InnerText,
                    listElement.SelectSingleNode("posInfo").InnerText
                );
                // The key joins the raw field and round texts with a dash, so field "forest" and
                // round "3" give "forest-3"; round "03" would key as "forest-03" although the
                // parsed round is 3, and a repeated field and round pair throws on Add.
                stageMonsterList.Add(listElement.SelectSingleNode("field").InnerText + "-" + listElement.SelectSingleNode("round").InnerText, stageData);
            }
            return stageMonsterList;
        }
        
        return null;
    }

    /// <summary>
    /// Builds an ItemBaseInfoData per Items/Item element keyed by iId; grade, iTC, type and the
    /// three is-flags are parsed as integers, while the stats from iHp to iCriticalDamagePercent
    /// stay unparsed text.
    /// </summary>
    public Dictionary<string, ItemBaseInfoData> readIInitInfoXml()
    {
        if(xmlDoc != null)
        {
            Dictionary<string, ItemBaseInfoData> allItemBaseInfoList = new Dictionary<string, ItemBaseInfoData>();
            foreach(XmlElement listElement in xmlDoc.SelectNodes("Items/Item"))
            {
                var itemBaseInfoData = new ItemBaseInfoData(
                    listElement.SelectSingleNode("iId").InnerText,
                    listElement.SelectSingleNode("iName").InnerText,
                    int.Parse(listElement.SelectSingleNode("iGrade").InnerText),
                    int.Parse(listElement.SelectSingleNode("iTC").InnerText),
                    listElement.SelectSingleNode("iDesc").InnerText,
                    int.Parse(listElement.SelectSingleNode("iType").InnerText),
                    listElement.SelectSingleNode("iFunc").InnerText,
                    listElement.SelectSingleNode("iSpriteName").InnerText,
                    int.Parse(listElement.SelectSingleNode("iIsUsable").InnerText),
                    int.Parse(listElement.SelectSingleNode("iIsWearable").InnerText),
                    int.Parse(listElement.SelectSingleNode("iIsStackable").InnerText),
                    listElement.SelectSingleNode("iHp").InnerText,
                    listElement.SelectSingleNode("iDamage").InnerText,
                    listElement.SelectSingleNode("iAttackSpeed").InnerText,
                    listElement.SelectSingleNode("iDefence").InnerText,
                    listElement.SelectSingleNode("iMoveSpeed").InnerText,
                    listElement.SelectSingleNode("iCriticalPercent").InnerText,
                    listElement.SelectSingleNode("iCriticalDamagePercent").InnerText
                );
                Debug.Log("XMLUtils - readIInitInfoXml()] : 아이템 : " + itemBaseInfoData.toString());
                allItemBaseInfoList.Add(itemBaseInfoData.iId, itemBaseInfoData);
            }
            return allItemBaseInfoList;
        }
        return null;
    }

    /// <summary>
    /// Builds an SData per Skills/Skill element keyed by sId; the five float fields go through
    /// float.Parse with the current culture, so "0.5" needs a culture whose decimal separator is a
    /// dot.
    /// </summary>
    public Dictionary<string, SData> readSInitInfoXml()
    {
        if(xmlDoc != null)
        {
            Dictionary<string, SData> allSkillInfoList = new Dictionary<string, SData>();
            foreach(XmlElement listElement in xmlDoc.SelectNodes("Skills/Skill"))
            {
                var sData = new SData(
                    listElement.SelectSingleNode("sId").InnerText,
                    listElement.SelectSingleNode("sName").InnerText,
                    int.Parse(listElement.SelectSingleNode("sCondition").InnerText),
                    int.Parse(listElement.SelectSingleNode("sKind").InnerText),
                    int.Parse(listElement.SelectSingleNode("sTarget").InnerText),
                    int.Parse(listElement.SelectSingleNode("sRangeType").InnerText),
                    listElement.SelectSingleNode("sIconPrefab").InnerText,
                    float.Parse(listElement.SelectSingleNode("sPercent").InnerText),
                    float.Parse(listElement.SelectSingleNode("sCooltime").InnerText),
                    float.Parse(listElement.SelectSingleNode("sDamageChange").InnerText),
                    float.Parse(listElement.SelectSingleNode("sAttackSpeedChange").InnerText),
                    float.Parse(listElement.SelectSingleNode("sMoveSpeedChange").InnerText)
                );
                Debug.Log("XMLUtils - readSInitInfoXml()] : 스킬 : " + sData.toString());
                allSkillInfoList.Add(sData.sId,sData);
            }
            return allSkillInfoList;
        }
        return null;
    }

    /// <summary>
    /// Walks the same Skills/Skill path as readSInitInfoXml but reads ps-prefixed children, so a
    /// file suits only the reader whose child names it contains; an element without psId makes
    /// InnerText throw on the null node.
    /// </summary>
    public Dictionary<string, PSData> readPSInitInfoXml()
    {
        if(xmlDoc != null)
        {
            Dictionary<string, PSData> allSkillInfoList = new Dictionary<string, PSData>();
            foreach(XmlElement listElement in xmlDoc.SelectNodes("Skills/Skill"))
            {
                var psData = new PSData(
                    listElement.SelectSingleNode("psId").InnerText,
                    listElement.SelectSingleNode("psName").InnerText,
                    listElement.SelectSingleNode("psSpriteName").InnerText,
                    int.Parse(listElement.SelectSingleNode("psMaxLv").InnerText)
                );
                Debug.Log("XMLUtils - readSInitInfoXml()] : 스킬 : " + psData.toString());
                allSkillInfoList.Add(psData.psId, psData);
            }
            return allSkillInfoList;
        }
        return null;
    }
}
