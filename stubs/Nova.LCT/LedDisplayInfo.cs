// Stand-in for the LED controller library's screen-layout types (Nova.LCT.GigabitSystem, not
// available): a display as a grid of scan boards, each board's place in the sender/port/connection
// chain, the monitor data of a board, and the reader of the screen-information file.
using System;
using System.Collections.Generic;
using System.Text;

namespace Nova.LCT.GigabitSystem.SupperDisplayConstruct
{
    public interface ILEDDisplayInfo
    {
    }

    /// <summary>Where a scan board hangs: sending card, its output port, and the board's place on that port.</summary>
    public class ScanBoardRegionInfo
    {
        public int SenderIndex;
        public int PortIndex;
        public int ConnectIndex;
    }

    public class SimpleLEDDisplayInfo : ILEDDisplayInfo
    {
        private readonly ScanBoardRegionInfo[,] _scanBoards;

        public SimpleLEDDisplayInfo(int cols, int rows)
        {
            _scanBoards = new ScanBoardRegionInfo[cols, rows];
        }

        public int ScanBdCols
        {
            get { return _scanBoards.GetLength(0); }
        }

        public int ScanBdRows
        {
            get { return _scanBoards.GetLength(1); }
        }

        public ScanBoardRegionInfo this[int col, int row]
        {
            get { return _scanBoards[col, row]; }
            set { _scanBoards[col, row] = value; }
        }
    }

    public class StandardLEDDisplayInfo : ILEDDisplayInfo
    {
        private readonly ScanBoardRegionInfo[,] _scanBoards;

        public StandardLEDDisplayInfo(int cols, int rows)
        {
            _scanBoards = new ScanBoardRegionInfo[cols, rows];
        }

        public int ScanBoardCols
        {
            get { return _scanBoards.GetLength(0); }
        }

        public int ScanBoardRows
        {
            get { return _scanBoards.GetLength(1); }
        }

        public ScanBoardRegionInfo this[int col, int row]
        {
            get { return _scanBoards[col, row]; }
            set { _scanBoards[col, row] = value; }
        }
    }

    /// <summary>One physical LED display of the controller.</summary>
    public class PhysicalDisplayInfo
    {
    }

    public static class ThirdLedDisplayInfoCompression
    {
        /// <summary>
        /// Reads the displays out of the screen-information file's bytes: the stand-in controller
        /// writes one text line per display.
        /// </summary>
        public static bool LedDisPlayInfoExtraction(out List<PhysicalDisplayInfo> physicalDisplayInfo, byte[] data)
        {
            physicalDisplayInfo = new List<PhysicalDisplayInfo>();
            foreach (string line in Encoding.UTF8.GetString(data).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                physicalDisplayInfo.Add(new PhysicalDisplayInfo());
            }
            return physicalDisplayInfo.Count > 0;
        }
    }
}

namespace Nova.LCT.GigabitSystem.Common
{
    using Nova.LCT.GigabitSystem.SupperDisplayConstruct;

    /// <summary>Monitor data read from one scan board.</summary>
    public class ScannerMonitorData
    {
        public ScanBoardRegionInfo SBRegionInfo;
    }
}
