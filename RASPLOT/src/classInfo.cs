using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RASPLOT
{
    //메시지박스 대용. 메시지 출력
    public class messageClass
    {
        public string messageid { get; set; }
        public string message { get; set; }
    }

    public class boundaryClass
    {
        public string river { get; set; }
        public string reach { get; set; }
        public string profile { get; set; }
        public string frequency { get; set; }
        
        public float upType { get; set; }
        public float dnType { get; set; }
        public float upSlope { get; set; }
        public float dnSlope { get; set; }
        public float upKnownWs { get; set; }
        public float dnKnownWs { get; set; }
        
        // true -> 값이 입력됨
        // false -> 값이 입력되지 않음
        public bool upDischargeStatus { get; set; }
        /// <summary>
        /// Like the discharge flag above, these default to false, so a new instance reads as having
        /// nothing entered. The float values default to 0, so only these flags tell an entered 0
        /// apart from a missing value.
        /// </summary>
        public bool upWsElevStatus { get; set; }
        public bool dnDischargeStatus { get; set; }
        public bool dnWsElevStatus { get; set; }

        public float critWs { get; set; }
        public float wsElev { get; set; }
    }

    // HECRAS HDF5 Format에서 attribute로 제공하는 정보 클래스
    public class hecrasInfoClass
    {
        public string project { get; set; }         // 프로젝트 명
        public string title { get; set; }           // 실행 입력 파일 타이틀
        public string version { get; set; }         // HECRAS 버전
        public string planFile { get; set; }        // 최근 플랜 파일
        public string planTitle { get; set; }       // 최근 플랜 메모
        public string geometryFile { get; set; }    // 최근 기하 파일
        public string geometryTitle { get; set; }   // 최근 기하 메모
        public string flowFile { get; set; }        // 최근 유량 파일
        public string flowTitle { get; set; }       // 최근 유량 메모
        public string description { get; set; }     // Description
        public string unit { get; set; }            // SI / US
    }

    // RASPlot 프로그램 내에서 사용되는 변수 저장 클래스
    public class programSettingsClass
    {
        public string hecrasPath { get; set; }      // HECRAS 프로그램 경로
        public string hec2Path { get; set; }        // HEC_2.5 프로그램 경로

        public string rasplot_defaultDir { get; set; }      // RASPlot 기본 디렉토리 경로
        public string rasplot_printName { get; set; }       // 프린터 이름
        public string rasplot_printerDir { get; set; }      // 프린터 설정 저장 경로
        public string rasplot_printSize { get; set; }       // 용지 크기
        public string rasplot_printXOffset { get; set; }    // X축 출력 범위 설정 (출력 중간에 여백 설정을 위함)
        public string rasplot_printYOffset { get; set; }    // Y축 출력 범위 설정

        public string rasplot_file1 { get; set; }           // RASPlot에서 가장 최근에 접근한 5개의 프로젝트 경로
        /// <summary>
        /// Each recent-file slot is a separate property, so the list holds exactly five entries and
        /// cannot be walked by index.
        /// </summary>
        public string rasplot_file2 { get; set; }
        public string rasplot_file3 { get; set; }
        public string rasplot_file4 { get; set; }
        public string rasplot_file5 { get; set; }

        public string dxfEditor_defaultDir { get; set; }    // DXF Editor의 기본 디렉토리
        public string dxfEditor_pdfFile { get; set; }       // DXF Editor에서 가장 최근에 접근한 파일
        public string dxfEditor_file1 { get; set; }         // DXF Editor에서 가장 최근에 접근한 5개의 프로젝트 경로
        public string dxfEditor_file2 { get; set; }
        public string dxfEditor_file3 { get; set; }
        public string dxfEditor_file4 { get; set; }
        public string dxfEditor_file5 { get; set; }
    }

    // 하천 네트워크 연결 정보 클래스
    public class connectionStreamClass
    {
        public string river { get; set; }
        public string reach { get; set; }
        /// <summary>
        /// This auto-property starts null, so a list must be assigned before points are added.
        /// pointClass is a struct, so assigning pointList[i].x does not compile; replace the whole
        /// element at that index instead.
        /// </summary>
        public List<pointClass> pointList { get; set; }

        // 만약 true임 -> 현재 그림에서 확인할 수 있음
        // 만약 false임 -> 현재 그림에서 확인할 수 없음
        public bool selected { get; set; }

        // 숫자가 높은 곳에서 낮은 곳으로, 즉 하류단에서 상류단으로 리스트가 작성되는 형태로 만들기 위함 (결과적으로 리스트에 하류단에서 상류단으로 작성될 수 있음)
        public int order { get; set; }
    }

    // x, y 좌표 (2D)
    public struct pointClass
    {
        public double x { get; set; }
        public double y { get; set; }
    }

    // 단면 정보에서 DS, US 정보가 포함되어 있는 Attribute 정보를 옮기기 위한 구조체
    public struct nodeNameClass
    {
        public string river;
        public string reach;
        public float station;
        public string nodeName;
    }

    // 단면 정보에서 Secno, Secno2, Secno3 정보가 포함되어 있는 Attribute 정보를 옮기기 위한 구조체
    public struct secnoClass
    {
        public string secnoRiver;
        public string secnoReach;
        public float secno3;
        public float secno2;
        public float secno;
    }

    // 단면에서 하폭과 최소하상거리를 저장하기 위한 구조체
    public struct xsClass
    {
        /// <summary>
        /// These are public fields of a struct, so an element read from a collection is a copy;
        /// store the changed copy back.
        /// </summary>
        public float x;
        public float minChEl;
    }

    // 단위 정보
    public struct unitClass
    {
        /// <summary>
        /// unitClass is a struct, so assigning or passing it copies curUnit, and a change made to
        /// the copy leaves the original unchanged. A new value starts at index 0.
        /// </summary>
        public int curUnit { get; set; }    // 단위계 인덱스
    }
    public class frequencyClass
    {
        /// <summary>
        /// Frequency and FrequencyText are strings, so sorting them orders as text, putting "10"
        /// before "5".
        /// </summary>
        public string Frequency { get; set; }   //빈도의 백분율, 10은 10%
        public string FrequencyText { get; set; }   //빈도의 백분율 텍스트형태, '10'은 10%
        public string Layer { get; set; }   //출력 시 레이어
        public string Color { get; set; }   //출력 시 레이어의 색상
        public string Linetype { get; set; }    //출력 시 레이어의 선 스타일
    }

    // One profile grid row whose frequency is in frequencyList
    public class ProfileNameClass
    {
        public string profileName { get; set; }
        public int profileNo { get; set; }          // grid row, 0-based
        public string frequency { get; set; }       // frequency key
        public string layerName { get; set; }
        public string layerColor { get; set; }      // ACI colour index as text
        public string layerLineType { get; set; }
        public string backwaterElev { get; set; }   // number as text, or ""
        public string backwaterText { get; set; }
    }

    // One print panel from the drawing title
    public class panelPrintInfoClass
    {
        public int panelNum { get; set; }           // position in the title, 1-based
        public double x1 { get; set; }
        public double y1 { get; set; }
        public double x2 { get; set; }
        public double y2 { get; set; }
    }

    // One variable's upstream/downstream value at a node and profile
    public class ParClass
    {
        public string varName { get; set; }
        public float valUp { get; set; }
        public float valDn { get; set; }
    }

    // One node/profile result set (Val: ArrayList of ParClass)
    public class OutputClass
    {
        public string RS { get; set; }              // river;reach;station;nodeType;profile
        public System.Collections.ArrayList Val { get; set; }
    }

    // Reach polyline point (Reach XY=)
    public class Point2
    {
        public float x { get; set; }
        public float y { get; set; }
    }

    // Station point with high/low values
    public class Point3
    {
        public float x { get; set; }                // station
        public float hi { get; set; }               // elevation or high chord
        public float lo { get; set; }               // low chord or point number
    }

    // Lateral weir point from the LATERALWEIR table
    public class lateralWeirClass
    {
        public string river { get; set; }
        public string reach { get; set; }
        public float rs { get; set; }
        public int status { get; set; }
        public int type { get; set; }
        public float station { get; set; }
        public float elevation { get; set; }
    }

    // Named like the cached report component of report\fdt_ngvd.rpt; only constructed
    public class Cachedfdt_ngvd : System.ComponentModel.Component
    {
    }
}
