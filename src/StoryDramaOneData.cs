/*
 * Holds one story dialogue entry built from a config record. It parses the record's rotation and
 * scale strings into floats and resolves its name and dialogue text through the language table.
 */
using System.Globalization;

namespace IxroLia
{
    public class StoryDramaOneData
    { 
        public int    id;
        public int    groupId;
        public int    beforeLevel;
        public int    afterLevlel;
        public int    skipFlag;
        public string resources;
        public float  roleYRot;
        public float  role0Scale;
        public float  role1Scale;
        public string roleName;
        public int    rolePos;
        public string roleDialog;

        public StoryDramaOneData(ConfStoryDrama record)
        {
            id           = record.id;	
            groupId      = record.groupID;	          
            beforeLevel  = record.beforeLevel;        
            afterLevlel  = record.afterLevel;	    
            skipFlag     = record.skip;	          
            resources    = record.resources;	      
            // Parsing with the invariant culture reads a value such as "1.5" the same way on every
            // device locale. A malformed string makes float.Parse throw, and the constructor fails
            // with it.
            roleYRot     = float.Parse(record.roleYRot, CultureInfo.InvariantCulture);      
            role0Scale   = float.Parse(record.role0Scale, CultureInfo.InvariantCulture);	  
            role1Scale   = float.Parse(record.role1Scale, CultureInfo.InvariantCulture);	  
            roleName     = ConfLanguage.Get(record.StoryName).desStr;
            rolePos      = record.position;      
            roleDialog   = ConfLanguage.Get(record.StoryText).desStr;

        }

    }
}
