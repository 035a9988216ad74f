using System.Xml;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Resources;



namespace Nova.DrataVik.TC

{
	/// <summary>
	/// Reply document rooted at "screenList"; each AddScreenInfo call appends one screen child with
	/// x, y, width and height values.
	/// </summary>
	public class ScrResolutionReplyData : Nova.Xml.XmlFile
	{
		private const string ScreenNodeName = "screen";
		private const string WidthNodeName = "width";
		private const string HeightNodeName = "height";

		private static byte[] _xmlBytes;
		private static bool _bSuccess;

		private string[] _screenElementName;
		private string[] _screenElementValue;

		static ScrResolutionReplyData()
		{
			_xmlBytes = Encoding.UTF8.GetBytes("<screenList/>");
		}

		public ScrResolutionReplyData() : base(_xmlBytes, "screenList", ref _bSuccess)
		{
			base.IsRealTimeSave = false;
			
			_nTotalScale = 3;
			_scaleIndex = new int[_nTotalScale];
			_szScales = new string[_nTotalScale];
			_szScales[0] = RootName;
			
			// Names and values arrays are paired by position; both must stay length 4 to match the
			// count passed below.
			_screenElementName = new string[4];
			_screenElementValue = new string[4];

			_screenElementName[0] = "x";
			_screenElementName[1] = "y";
			_screenElementName[2] = WidthNodeName;
			_screenElementName[3] = HeightNodeName;
		}

		public bool AddScreenInfo(int x,int y,int width,int height)
		{
			//AddScale First,then the screen.
			_scaleIndex[1] = base.GetXmlScaleChildCount(0,_scaleIndex);
			_szScales[1] = ScreenNodeName;
			_screenElementValue[0] = x.ToString();
			_screenElementValue[1] = y.ToString();
			_screenElementValue[2] = width.ToString();
			_screenElementValue[3] = height.ToString();
			

            
			if(!AddXmlScaleElement(1,_scaleIndex,4,_screenElementName,_screenElementValue))
			{
				return false;
			}

			return true;
		}

		public string GetXmlString()
        {
            return _XmlDoc.InnerXml;
        }

	}
}
