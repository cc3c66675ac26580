/*
 * Groups problem, risk and to-be-confirmed text lists into a false and a true set; the
 * constructors create nothing, so every list and both sets start null.
 */
using System;
using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    public class TreeViewInfo
    {
        public List<String> ProblemList; //存问题列表
        public List<String> RiskList; //存存在隐患
        public List<String> ConfirmedList; //存需进一步确认

        public TreeViewInfo()
        {
           
        }
    }
    public class TreeViewContainer
    {
        public TreeViewInfo FalseInfo;
        public TreeViewInfo TrueInfo;

        public void AddFalseInfo()
        {
        }

        public TreeViewContainer()
        { 
        
        }
    }
}
