/*
 * Hosts the editor for a schematic map group. The constructor wires the designer-built workspace,
 * map list and property grid together, and the toolbar drives zoom, clustering and centring
 * through the workspace's vector graphics manager. Zoom values travel both ways. The
 * m_isUpdatingZoom flag lets a zoom reported by the manager update the zoom box without being sent
 * back as a new zoom request. When the manager raises BrowserReady, the built-in city list is
 * filtered to regions the runtime knows, ordered with the current region first, and bound to the
 * centre-map lookup. Choosing a city, or picking coordinates for the leading Custom entry,
 * switches map tiles on if needed and zooms the manager to that GPS point.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace App.Schematics
{
    public partial class MapGroupEditor : XtraUserControl
    {
        /// <summary>
        /// InitializeComponent must run first, because every field used below is created by it.
        /// </summary>
        public MapGroupEditor()
        {
            InitializeComponent();
            // The map list reads its maps from the workspace, so both show the same map group.
            m_ctlMapList.Model = m_vgMapGroupEditingWorkspace;

            // These are the only subscriptions to the manager's events here. If the workspace has
            // no manager at this point, the city lookup is never filled and the zoom box does not
            // follow manager zooms.
            if (m_vgMapGroupEditingWorkspace?.VectorGraphicsManager != null)
            {
                m_vgMapGroupEditingWorkspace.VectorGraphicsManager.BrowserReady += VectorGraphicsManager_BrowserReady;
                m_vgMapGroupEditingWorkspace.VectorGraphicsManager.ZoomUpdate += VectorGraphicsManager_ZoomUpdate;
            }

            // The lookup's popup grid binds columns by field name, so these three strings must
            // match the CityLocation property names exactly. The filter row lets users type to
            // narrow the city list.
            lookupCentreMap.View.OptionsView.ShowAutoFilterRow = true;
            lookupCentreMap.View.Columns.AddVisible("CityName");
            lookupCentreMap.View.Columns.AddVisible("CountryName");
            lookupCentreMap.View.Columns.AddVisible("GpsCoordinates");

            // The status bar and its mouse and selection captions, built by the designer, are
            // hidden from the start.
            barStatus.Visible = false;
        }

        /// <summary>
        /// Gate for barEditZoom_EditValueChanged. When true, a change to the zoom box is a user
        /// request that is passed on to SetZoom. VectorGraphicsManager_ZoomUpdate clears it before
        /// writing a reported zoom, and barEditZoom_ItemClick sets it again. It starts true so that
        /// the first typed value takes effect.
        /// </summary>
        private bool m_isUpdatingZoom = true;

        /// <summary>
        /// Built-in candidate map centres. Each entry has a translated name, a two-letter region
        /// code and a Vec2D holding longitude then latitude; for example, Melbourne is 144.963006
        /// east and -37.813868 south. GetAvailableCities reads this list on every call and keeps
        /// only the entries whose code passes IsRegionAvailable. Some names occur under two codes,
        /// such as Kingston (JM and NF), and ToString tells them apart by region name.
        /// </summary>
        public List<CityLocation> CityLocations = new List<CityLocation>()
        {
            new CityLocation(TS.Translate("Melbourne"), "AU", new Vec2D(144.963006,-37.813868)),
            new CityLocation(TS.Translate("Sydney"), "AU", new Vec2D(151.209248, -33.868861)),
            new CityLocation(TS.Translate("Brisbane"), "AU", new Vec2D(153.025115, -27.469745)),
            new CityLocation(TS.Translate("Adelaide"), "AU", new Vec2D(138.600723, -34.92844)),
            new CityLocation(TS.Translate("Perth"), "AU", new Vec2D(115.860478, -31.950488)),
            new CityLocation(TS.Translate("Darwin"), "AU", new Vec2D(130.845649, -12.463386)),
            new CityLocation(TS.Translate("Auckland"), "NZ", new Vec2D(174.76342, -36.848464)),
            new CityLocation(TS.Translate("Christchurch"), "NZ", new Vec2D(172.636131, -43.532004)),
            new CityLocation(TS.Translate("Kabul"), "AF", new Vec2D(69.183333, 34.51666667)),
            new CityLocation(TS.Translate("Fakington"), "FA", new Vec2D(69.183333, 34.51666667)),
            new CityLocation(TS.Translate("Mariehamn"), "AX", new Vec2D(19.9, 60.116667)),
            new CityLocation(TS.Translate("Tirana"), "AL", new Vec2D(19.816667, 41.31666667)),
            new CityLocation(TS.Translate("Algiers"), "DZ", new Vec2D(3.05, 36.75)),
            new CityLocation(TS.Translate("Pago Pago"), "AS", new Vec2D(-170.7, -14.26666667)),
            new CityLocation(TS.Translate("Andorra la Vella"), "AD", new Vec2D(1.516667, 42.5)),
            new CityLocation(TS.Translate("Luanda"), "AO", new Vec2D(13.216667, -8.833333333)),
            new CityLocation(TS.Translate("The Valley"), "AI", new Vec2D(-63.05, 18.21666667)),
            new CityLocation(TS.Translate("Saint John’s"), "AG",new Vec2D(-61.85, 17.11666667)),
            new CityLocation(TS.Translate("Buenos Aires"), "AR", new Vec2D(-58.666667,-34.58333333)),
            new CityLocation(TS.Translate("Yerevan"), "AM", new Vec2D(44.5,40.16666667)),
            new CityLocation(TS.Translate("Oranjestad"), "AW",new Vec2D(-70.033333,12.51666667)),
            new CityLocation(TS.Translate("Canberra"), "AU", new Vec2D(149.133333,-35.26666667)),
            new CityLocation(TS.Translate("Vienna"), "AT", new Vec2D(16.366667,48.2)),
            new CityLocation(TS.Translate("Baku"), "AZ", new Vec2D(49.866667,40.38333333)),
            new CityLocation(TS.Translate("Nassau"), "BS", new Vec2D(-77.35,25.08333333)),
            new CityLocation(TS.Translate("Manama"), "BH", new Vec2D(50.566667,26.23333333)),
            new CityLocation(TS.Translate("Dhaka"), "BD", new Vec2D(90.4,23.71666667)),
            new CityLocation(TS.Translate("Bridgetown"), "BB", new Vec2D(-59.616667,13.1)),
            new CityLocation(TS.Translate("Minsk"), "BY", new Vec2D(27.566667,53.9)),
            new CityLocation(TS.Translate("Brussels"), "BE", new Vec2D(4.333333,50.83333333)),
            new CityLocation(TS.Translate("Belmopan"), "BZ", new Vec2D(-88.766667,17.25)),
            new CityLocation(TS.Translate("Porto-Novo"), "BJ", new Vec2D(2.616667,6.483333333)),
            new CityLocation(TS.Translate("Hamilton"), "BM", new Vec2D(-64.783333,32.28333333)),
            new CityLocation(TS.Translate("Thimphu"), "BT",new Vec2D(89.633333,27.46666667)),
            new CityLocation(TS.Translate("La Paz"), "BO", new Vec2D(-68.15,-16.5)),
            new CityLocation(TS.Translate("Sarajevo"), "BA", new Vec2D(18.416667,43.86666667)),
            new CityLocation(TS.Translate("Gaborone"), "BW",new Vec2D(25.9,-24.63333333)),
            new CityLocation(TS.Translate("Brasilia"), "BR", new Vec2D(-47.916667,-15.78333333)),
            new CityLocation(TS.Translate("Diego Garcia"), "IO",new Vec2D(72.4,-7.3)),
            new CityLocation(TS.Translate("Road Town"), "VG",new Vec2D(-64.616667,18.41666667)),
            new CityLocation(TS.Translate("Bandar Seri Begawan"), "BN",new Vec2D(114.933333,4.883333333)),
            new CityLocation(TS.Translate("Sofia"), "BG", new Vec2D(23.316667,42.68333333)),
            new CityLocation(TS.Translate("Ouagadougou"), "BF",new Vec2D(-1.516667,12.36666667)),
            new CityLocation(TS.Translate("Bujumbura"), "BI", new Vec2D(29.35,-3.366666667)),
            new CityLocation(TS.Translate("Phnom Penh"), "KH", new Vec2D(104.916667,11.55)),
            new CityLocation(TS.Translate("Yaounde"), "CM", new Vec2D(11.516667,3.866666667)),
            new CityLocation(TS.Translate("Ottawa"), "CA", new Vec2D(-75.7,45.41666667)),
            new CityLocation(TS.Translate("Praia"), "CV", new Vec2D(-23.516667,14.91666667)),
            new CityLocation(TS.Translate("George Town"), "KY",new Vec2D(-81.383333,19.3)),
            new CityLocation(TS.Translate("Bangui"), "CF", new Vec2D(18.583333,4.366666667)),
            new CityLocation(TS.Translate("N’Djamena"), "TD",new Vec2D(15.033333,12.1)),
            new CityLocation(TS.Translate("Santiago"), "CL", new Vec2D(-70.666667,-33.45)),
            new CityLocation(TS.Translate("Beijing"), "CN",new Vec2D(116.383333,39.91666667)),
            new CityLocation(TS.Translate("The Settlement"), "CX",new Vec2D(105.716667,-10.41666667)),
            new CityLocation(TS.Translate("West Island"), "CC",new Vec2D(96.833333,-12.16666667)),
            new CityLocation(TS.Translate("Bogota"), "CO", new Vec2D(-74.083333,4.6)),
            new CityLocation(TS.Translate("Moroni"), "KM",new Vec2D(43.233333,-11.7)),
            new CityLocation(TS.Translate("Avarua"), "CK",new Vec2D(-159.766667,-21.2)),
            new CityLocation(TS.Translate("San Jose"), "CR", new Vec2D(-84.083333,9.933333333)),
            new CityLocation(TS.Translate("Yamoussoukro"), "CI",new Vec2D(-5.266667,6.816666667)),
            new CityLocation(TS.Translate("Zagreb"), "HR", new Vec2D(16,45.8)),
            new CityLocation(TS.Translate("Havana"), "CU", new Vec2D(-82.35,23.11666667)),
            new CityLocation(TS.Translate("Willemstad"), "CW",new Vec2D(-68.916667,12.1)),
            new CityLocation(TS.Translate("Nicosia"), "CY", new Vec2D(33.366667,35.16666667)),
            new CityLocation(TS.Translate("Prague"), "CZ", new Vec2D(14.466667,50.08333333)),
            new CityLocation(TS.Translate("Kinshasa"), "CD",new Vec2D(15.3,-4.316666667)),
            new CityLocation(TS.Translate("Copenhagen"), "DK",new Vec2D(12.583333,55.66666667)),
            new CityLocation(TS.Translate("Djibouti"), "DJ",new Vec2D(43.15,11.58333333)),
            new CityLocation(TS.Translate("Roseau"), "DM", new Vec2D(-61.4,15.3)),
            new CityLocation(TS.Translate("Santo Domingo"), "DO",new Vec2D(-69.9,18.46666667)),
            new CityLocation(TS.Translate("Quito"), "EC", new Vec2D(-78.5,-0.216666667)),
            new CityLocation(TS.Translate("Cairo"), "EG", new Vec2D(31.25,30.05)),
            new CityLocation(TS.Translate("San Salvador"), "SV", new Vec2D(-89.2,13.7)),
            new CityLocation(TS.Translate("Malabo"), "GQ",new Vec2D(8.783333,3.75)),
            new CityLocation(TS.Translate("Asmara"), "ER",new Vec2D(38.933333,15.33333333)),
            new CityLocation(TS.Translate("Tallinn"), "EE",new Vec2D(24.716667,59.43333333)),
            new CityLocation(TS.Translate("Addis Ababa"), "ET",new Vec2D(38.7,9.033333333)),
            new CityLocation(TS.Translate("Stanley"), "FK",new Vec2D(-57.85,-51.7)),
            new CityLocation(TS.Translate("Torshavn"), "FO",new Vec2D(-6.766667,62)),
            new CityLocation(TS.Translate("Palikir"), "FM",new Vec2D(158.15,6.916666667)),
            new CityLocation(TS.Translate("Suva"), "FJ", new Vec2D(178.416667,-18.13333333)),
            new CityLocation(TS.Translate("Helsinki"), "FI",new Vec2D(24.933333,60.16666667)),
            new CityLocation(TS.Translate("Paris"), "FR", new Vec2D(2.333333,48.86666667)),
            new CityLocation(TS.Translate("Papeete"), "PF",new Vec2D(-149.566667,-17.53333333)),
            new CityLocation(TS.Translate("Libreville"), "GA", new Vec2D(9.45,0.383333333)),
            new CityLocation(TS.Translate("Tbilisi"), "GE", new Vec2D(44.833333,41.68333333)),
            new CityLocation(TS.Translate("Berlin"), "DE", new Vec2D(13.4,52.51666667)),
            new CityLocation(TS.Translate("Accra"), "GH", new Vec2D(-0.216667,5.55)),
            new CityLocation(TS.Translate("Gibraltar"), "GI", new Vec2D(-5.35,36.13333333)),
            new CityLocation(TS.Translate("Athens"), "GR", new Vec2D(23.733333,37.98333333)),
            new CityLocation(TS.Translate("Nuuk"), "GL", new Vec2D(-51.75,64.18333333)),
            new CityLocation(TS.Translate("Saint George’s"), "GD",new Vec2D(-61.75,12.05)),
            new CityLocation(TS.Translate("Hagatna"), "GU",new Vec2D(144.733333,13.46666667)),
            new CityLocation(TS.Translate("Guatemala City"), "GT",new Vec2D(-90.516667,14.61666667)),
            new CityLocation(TS.Translate("Saint Peter Port"), "GG",new Vec2D(-2.533333,49.45)),
            new CityLocation(TS.Translate("Conakry"), "GN",new Vec2D(-13.7,9.5)),
            new CityLocation(TS.Translate("Bissau"), "GW",new Vec2D(-15.583333,11.85)),
            new CityLocation(TS.Translate("Georgetown"), "GY",new Vec2D(-58.15,6.8)),
            new CityLocation(TS.Translate("Port-au-Prince"), "HT",new Vec2D(-72.333333,18.53333333)),
            new CityLocation(TS.Translate("Tegucigalpa"), "HN",new Vec2D(-87.216667,14.1)),
            new CityLocation(TS.Translate("Budapest"), "HU", new Vec2D(19.083333,47.5)),
            new CityLocation(TS.Translate("Reykjavik"), "IS", new Vec2D(-21.95,64.15)),
            new CityLocation(TS.Translate("New Delhi"), "IN", new Vec2D(77.2,28.6)),
            new CityLocation(TS.Translate("Jakarta"), "ID",new Vec2D(106.816667,-6.166666667)),
            new CityLocation(TS.Translate("Tehran"), "IR", new Vec2D(51.416667,35.7)),
            new CityLocation(TS.Translate("Baghdad"), "IQ",new Vec2D(44.4,33.33333333)),
            new CityLocation(TS.Translate("Dublin"), "IE", new Vec2D(-6.233333,53.31666667)),
            new CityLocation(TS.Translate("Douglas"), "IM",new Vec2D(-4.483333,54.15)),
            new CityLocation(TS.Translate("Jerusalem"), "IL",new Vec2D(35.233333,31.76666667)),
            new CityLocation(TS.Translate("Rome"), "IT", new Vec2D(12.483333,41.9)),
            new CityLocation(TS.Translate("Kingston"), "JM",new Vec2D(-76.8,18)),
            new CityLocation(TS.Translate("Tokyo"), "JP", new Vec2D(139.75,35.68333333)),
            new CityLocation(TS.Translate("Saint Helier"), "JE",new Vec2D(-2.1,49.18333333)),
            new CityLocation(TS.Translate("Amman"), "JO", new Vec2D(35.933333,31.95)),
            new CityLocation(TS.Translate("Astana"), "KZ",new Vec2D(71.416667,51.16666667)),
            new CityLocation(TS.Translate("Nairobi"), "KE",new Vec2D(36.816667,-1.283333333)),
            new CityLocation(TS.Translate("Tarawa"), "KI", new Vec2D(169.533333,-0.883333333)),
            new CityLocation(TS.Translate("Kuwait City"), "KW", new Vec2D(47.966667,29.36666667)),
            new CityLocation(TS.Translate("Bishkek"), "KG", new Vec2D(74.6,42.86666667)),
            new CityLocation(TS.Translate("Vientiane"), "LA", new Vec2D(102.6,17.96666667)),
            new CityLocation(TS.Translate("Riga"), "LV", new Vec2D(24.1,56.95)),
            new CityLocation(TS.Translate("Beirut"), "LB", new Vec2D(35.5,33.86666667)),
            new CityLocation(TS.Translate("Maseru"), "LS", new Vec2D(27.483333,-29.31666667)),
            new CityLocation(TS.Translate("Monrovia"), "LR", new Vec2D(-10.8,6.3)),
            new CityLocation(TS.Translate("Tripoli"), "LY", new Vec2D(13.166667,32.88333333)),
            new CityLocation(TS.Translate("Vaduz"), "LI", new Vec2D(9.516667,47.13333333)),
            new CityLocation(TS.Translate("Vilnius"), "LT", new Vec2D(25.316667,54.68333333)),
            new CityLocation(TS.Translate("Luxembourg"), "LU", new Vec2D(6.116667,49.6)),
            new CityLocation(TS.Translate("Skopje"), "MK", new Vec2D(21.433333,42)),
            new CityLocation(TS.Translate("Antananarivo"), "MG",new Vec2D(47.516667,-18.91666667)),
            new CityLocation(TS.Translate("Lilongwe"), "MW",new Vec2D(33.783333,-13.96666667)),
            new CityLocation(TS.Translate("Kuala Lumpur"), "MY",new Vec2D(101.7,3.166666667)),
            new CityLocation(TS.Translate("Male"), "MV",new Vec2D(73.5,4.166666667)),
            new CityLocation(TS.Translate("Bamako"), "ML", new Vec2D(-8,12.65)),
            new CityLocation(TS.Translate("Valletta"), "MT", new Vec2D(14.5,35.88333333)),
            new CityLocation(TS.Translate("Majuro"), "MH", new Vec2D(171.383333,7.1)),
            new CityLocation(TS.Translate("Nouakchott"), "MR",new Vec2D(-15.966667,18.06666667)),
            new CityLocation(TS.Translate("Port Louis"), "MU",new Vec2D(57.483333,-20.15)),
            new CityLocation(TS.Translate("Mexico City"), "MX", new Vec2D(-99.133333,19.43333333)),
            new CityLocation(TS.Translate("Chisinau"), "MD", new Vec2D(28.85,47)),
            new CityLocation(TS.Translate("Monaco"), "MC", new Vec2D(7.416667,43.73333333)),
            new CityLocation(TS.Translate("Ulaanbaatar"), "MN",new Vec2D(106.916667,47.91666667)),
            new CityLocation(TS.Translate("Podgorica"), "ME", new Vec2D(19.266667,42.43333333)),
            new CityLocation(TS.Translate("Plymouth"), "MS", new Vec2D(-62.216667,16.7)),
            new CityLocation(TS.Translate("Rabat"), "MA", new Vec2D(-6.816667,34.01666667)),
            new CityLocation(TS.Translate("Maputo"), "MZ", new Vec2D(32.583333,-25.95)),
            new CityLocation(TS.Translate("Rangoon"), "MM", new Vec2D(96.15,16.8)),
            new CityLocation(TS.Translate("Windhoek"), "NA",new Vec2D(17.083333,-22.56666667)),
            new CityLocation(TS.Translate("Yaren"), "NR",new Vec2D(166.920867,-0.5477)),
            new CityLocation(TS.Translate("Kathmandu"), "NP",new Vec2D(85.316667,27.71666667)),
            new CityLocation(TS.Translate("Amsterdam"), "NL",new Vec2D(4.916667,52.35)),
            new CityLocation(TS.Translate("Noumea"), "NC", new Vec2D(166.45,-22.26666667)),
            new CityLocation(TS.Translate("Wellington"), "NZ",new Vec2D(174.783333,-41.3)),
            new CityLocation(TS.Translate("Managua"), "NI", new Vec2D(-86.25,12.13333333)),
            new CityLocation(TS.Translate("Niamey"), "NE", new Vec2D(2.116667,13.51666667)),
            new CityLocation(TS.Translate("Abuja"), "NG",new Vec2D(7.533333,9.083333333)),
            new CityLocation(TS.Translate("Alofi"), "NU",new Vec2D(-169.916667,-19.01666667)),
            new CityLocation(TS.Translate("Kingston"), "NF", new Vec2D(167.966667,-29.05)),
            new CityLocation(TS.Translate("Saipan"), "MP",new Vec2D(145.75,15.2)),
            new CityLocation(TS.Translate("Oslo"), "NO",new Vec2D(10.75,59.91666667)),
            new CityLocation(TS.Translate("Muscat"), "OM",new Vec2D(58.583333,23.61666667)),
            new CityLocation(TS.Translate("Islamabad"), "PK",new Vec2D(73.05,33.68333333)),
            new CityLocation(TS.Translate("Melekeok"), "PW",new Vec2D(134.633333,7.483333333)),
            new CityLocation(TS.Translate("Jerusalem"), "PS",new Vec2D(35.233333,31.76666667)),
            new CityLocation(TS.Translate("Panama City"), "PA",new Vec2D(-79.533333,8.966666667)),
            new CityLocation(TS.Translate("Port Moresby"), "PG",new Vec2D(147.183333,-9.45)),
            new CityLocation(TS.Translate("Asuncion"), "PY",new Vec2D(-57.666667,-25.26666667)),
            new CityLocation(TS.Translate("Lima"), "PE", new Vec2D(-77.05,-12.05)),
            new CityLocation(TS.Translate("Manila"), "PH",new Vec2D(120.966667,14.6)),
            new CityLocation(TS.Translate("Adamstown"), "PN",new Vec2D(-130.083333,-25.06666667)),
            new CityLocation(TS.Translate("Warsaw"), "PL", new Vec2D(21,52.25)),
            new CityLocation(TS.Translate("Lisbon"), "PT", new Vec2D(-9.133333,38.71666667)),
            new CityLocation(TS.Translate("San Juan"), "PR",new Vec2D(-66.116667,18.46666667)),
            new CityLocation(TS.Translate("Doha"), "QA",new Vec2D(51.533333,25.28333333)),
            new CityLocation(TS.Translate("Brazzaville"), "CG",new Vec2D(15.283333,-4.25)),
            new CityLocation(TS.Translate("Bucharest"), "RO",new Vec2D(26.1,44.43333333)),
            new CityLocation(TS.Translate("Moscow"), "RU",new Vec2D(37.6,55.75)),
            new CityLocation(TS.Translate("Kigali"), "RW",new Vec2D(30.05,-1.95)),
            new CityLocation(TS.Translate("Gustavia"), "BL",new Vec2D(-62.85,17.88333333)),
            new CityLocation(TS.Translate("Jamestown"), "SH",new Vec2D(-5.716667,-15.93333333)),
            new CityLocation(TS.Translate("Basseterre"), "KN",new Vec2D(-62.716667,17.3)),
            new CityLocation(TS.Translate("Castries"), "LC", new Vec2D(-61,14)),
            new CityLocation(TS.Translate("Marigot"), "MF",new Vec2D(-63.0822,18.0731)),
            new CityLocation(TS.Translate("Saint-Pierre"), "PM",new Vec2D(-56.183333,46.76666667)),
            new CityLocation(TS.Translate("Kingstown"), "VC",new Vec2D(-61.216667,13.13333333)),
            new CityLocation(TS.Translate("Apia"), "WS",new Vec2D(-171.766667,-13.81666667)),
            new CityLocation(TS.Translate("San Marino"), "SM",new Vec2D(12.416667,43.93333333)),
            new CityLocation(TS.Translate("Sao Tome"), "ST",new Vec2D(6.733333,0.333333333)),
            new CityLocation(TS.Translate("Riyadh"), "SA",new Vec2D(46.7,24.65)),
            new CityLocation(TS.Translate("Dakar"), "SN",new Vec2D(-17.633333,14.73333333)),
            new CityLocation(TS.Translate("Belgrade"), "RS",new Vec2D(20.5,44.83333333)),
            new CityLocation(TS.Translate("Victoria"), "SC",new Vec2D(55.45,-4.616666667)),
            new CityLocation(TS.Translate("Freetown"), "SL",new Vec2D(-13.233333,8.483333333)),
            new CityLocation(TS.Translate("Singapore"), "SG",new Vec2D(103.85,1.283333333)),
            new CityLocation(TS.Translate("Philipsburg"), "SX",new Vec2D(-63.033333,18.01666667)),
            new CityLocation(TS.Translate("Bratislava"), "SK",new Vec2D(17.116667,48.15)),
            new CityLocation(TS.Translate("Ljubljana"), "SI", new Vec2D(14.516667,46.05)),
            new CityLocation(TS.Translate("Honiara"), "SB",new Vec2D(159.95,-9.433333333)),
            new CityLocation(TS.Translate("Mogadishu"), "SO",new Vec2D(45.333333,2.066666667)),
            new CityLocation(TS.Translate("Pretoria"), "ZA",new Vec2D(28.216667,-25.7)),
            new CityLocation(TS.Translate("Seoul"), "KR", new Vec2D(126.983333,37.55)),
            new CityLocation(TS.Translate("Juba"), "SS", new Vec2D(31.616667,4.85)),
            new CityLocation(TS.Translate("Madrid"), "ES",new Vec2D(-3.683333,40.4)),
            new CityLocation(TS.Translate("Colombo"), "LK",new Vec2D(79.833333,6.916666667)),
            new CityLocation(TS.Translate("Khartoum"), "SD",new Vec2D(32.533333,15.6)),
            new CityLocation(TS.Translate("Paramaribo"), "SR", new Vec2D(-55.166667,5.833333333)),
            new CityLocation(TS.Translate("Longyearbyen"), "SJ",new Vec2D(15.633333,78.21666667)),
            new CityLocation(TS.Translate("Mbabane"), "SZ",new Vec2D(31.133333,-26.31666667)),
            new CityLocation(TS.Translate("Stockholm"), "SE",new Vec2D(18.05,59.33333333)),
            new CityLocation(TS.Translate("Bern"), "CH",new Vec2D(7.466667,46.91666667)),
            new CityLocation(TS.Translate("Damascus"), "SY", new Vec2D(36.3,33.5)),
            new CityLocation(TS.Translate("Taipei"), "TW", new Vec2D(121.516667,25.03333333)),
            new CityLocation(TS.Translate("Dushanbe"), "TJ", new Vec2D(68.766667,38.55)),
            new CityLocation(TS.Translate("Dar es Salaam"), "TZ",new Vec2D(39.283333,-6.8)),
            new CityLocation(TS.Translate("Bangkok"), "TH",new Vec2D(100.516667,13.75)),
            new CityLocation(TS.Translate("Banjul"), "GM",new Vec2D(-16.566667,13.45)),
            new CityLocation(TS.Translate("Dili"), "TL",new Vec2D(125.6,-8.583333333)),
            new CityLocation(TS.Translate("Lome"), "TG",new Vec2D(1.216667,6.116666667)),
            new CityLocation(TS.Translate("Atafu"), "TK",new Vec2D(-171.833333,-9.166667)),
            new CityLocation(TS.Translate("Nuku’alofa"), "TO",new Vec2D(-175.2,-21.13333333)),
            new CityLocation(TS.Translate("Port of Spain"), "TT",new Vec2D(-61.516667,10.65)),
            new CityLocation(TS.Translate("Tunis"), "TN", new Vec2D(10.183333,36.8)),
            new CityLocation(TS.Translate("Ankara"), "TR",new Vec2D(32.866667,39.93333333)),
            new CityLocation(TS.Translate("Ashgabat"), "TM",new Vec2D(58.383333,37.95)),
            new CityLocation(TS.Translate("Grand Turk"), "TC",new Vec2D(-71.133333,21.46666667)),
            new CityLocation(TS.Translate("Funafuti"), "TV",new Vec2D(179.216667,-8.516666667)),
            new CityLocation(TS.Translate("Kampala"), "UG",new Vec2D(32.55,0.316666667)),
            new CityLocation(TS.Translate("Kyiv"), "UA",new Vec2D(30.516667,50.43333333)),
            new CityLocation(TS.Translate("Abu Dhabi"), "AE",new Vec2D(54.366667,24.46666667)),
            new CityLocation(TS.Translate("London"), "GB",new Vec2D(-0.083333,51.5)),
            new CityLocation(TS.Translate("Washington D.C."), "US",new Vec2D(-77,38.883333)),
            new CityLocation(TS.Translate("Montevideo"), "UY",new Vec2D(-56.166667,-34.85)),
            new CityLocation(TS.Translate("Charlotte Amalie"), "VI",new Vec2D(-64.933333,18.35)),
            new CityLocation(TS.Translate("Tashkent"), "UZ", new Vec2D(69.25,41.31666667)),
            new CityLocation(TS.Translate("Port-Vila"), "VU",new Vec2D(168.316667,-17.73333333)),
            new CityLocation(TS.Translate("Vatican City"), "VA", new Vec2D(12.45,41.9)),
            new CityLocation(TS.Translate("Caracas"), "VE", new Vec2D(-66.866667,10.48333333)),
            new CityLocation(TS.Translate("Hanoi"), "VN", new Vec2D(105.85,21.03333333)),
            new CityLocation(TS.Translate("Mata-Utu"), "WF",new Vec2D(-171.933333,-13.95)),
            new CityLocation(TS.Translate("Sanaa"), "YE",new Vec2D(44.2,15.35)),
            new CityLocation(TS.Translate("Lusaka"), "ZM",new Vec2D(28.283333,-15.41666667)),
            new CityLocation(TS.Translate("Harare"), "ZW",new Vec2D(31.033333,-17.81666667))
        };

        /// <summary>
        /// A location in the world that exists within a region.
        /// </summary>
        public class CityLocation
        {
            /// <summary>
            /// Stores the values as given. Region stays null until IsRegionAvailable succeeds. A
            /// null code and null coordinates are accepted, which is how UpdateLookupLocations
            /// builds its Custom entry.
            /// </summary>
            public CityLocation(string cityName, string regionCode, Vec2D gpsCoordinates)
            {
                RegionCode = regionCode;
                CityName = cityName;
                GpsCoordinates = gpsCoordinates;
            }

            [IRDisplayName("City")]
            public string CityName { get; set; }

            /// <summary>
            /// Set only by a successful IsRegionAvailable call. It is null for entries never
            /// checked and for the Custom entry.
            /// </summary>
            public RegionInfo Region { get; set; }
            public string RegionCode { get; set; }

            /// <summary>
            /// Null while Region is null, which leaves the Country column blank for Custom.
            /// </summary>
            [IRDisplayName("Country")]
            public string CountryName => Region?.DisplayName;

            [IRDisplayName("GPS")]
            public Vec2D GpsCoordinates { get; set; }

            /// <summary>
            /// Accepts the entry only when its code is in validCodes and a RegionInfo can be built
            /// from it, and stores that RegionInfo in Region as a side effect. Any exception, from
            /// a null validCodes or a code RegionInfo rejects, returns false instead of
            /// propagating. A later rejection leaves any earlier Region in place.
            /// </summary>
            public bool IsRegionAvailable(IEnumerable<string> validCodes)
            {
                try
                {
                    if (!validCodes.Contains(RegionCode)) return false;

                    Region = new RegionInfo(RegionCode);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Two entries are equal when their coordinates report equal through Vec2D.Equals,
            /// whatever their names or codes. Jerusalem under IL and under PS therefore compare
            /// equal. An entry without coordinates, such as Custom, equals nothing, not even
            /// itself.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (!(obj is CityLocation other) || GpsCoordinates == null) return false;

                return GpsCoordinates.Equals(other.GpsCoordinates);
            }

            /// <summary>
            /// Hashes by coordinates to match Equals. Entries without coordinates hash to 0.
            /// </summary>
            public override int GetHashCode()
            {
                return GpsCoordinates?.GetHashCode() ?? 0;
            }

            /// <summary>
            /// Shows the city name, followed by " - " and the region's display name once Region has
            /// been set. Before that, or for Custom, it shows the city name alone.
            /// </summary>
            public override string ToString()
            {
                return CityName + (Region != null ? " - " + Region.DisplayName : "");
            }
        }

        /// <summary>
        /// The group last passed to SetMapGroup, null until then. UpdateLookupLocations treats null
        /// like a new group, and CentreMap then leaves the tile setting of no group to change.
        /// </summary>
        private SchematicMapGroup parentMapGroupSchematic = null;
        public SearchablePropertyGrid PropertyGrid => m_propertyGrid;

        /// <summary>
        /// Returns early when a group with the same ID is already loaded, so selecting the current
        /// group again keeps the workspace and grid as they are. Otherwise the workspace and the
        /// property grid both switch to the new group. A null argument is accepted only while no
        /// group is set; after that, reading its ID throws.
        /// </summary>
        public void SetMapGroup(SchematicMapGroup mapGroupSchematic)
        {
            if (parentMapGroupSchematic != null && parentMapGroupSchematic.ID == mapGroupSchematic.ID)
                return;

            parentMapGroupSchematic = mapGroupSchematic;
            m_vgMapGroupEditingWorkspace.SetSchematic(parentMapGroupSchematic);
            PropertyGrid.SelectedObject = parentMapGroupSchematic;
        }

        internal void RefreshWorkspace()
        {
            m_vgMapGroupEditingWorkspace.RefreshMaps();
        }

        /// <summary>
        /// For each map, resets the first workspace push pin whose MarkedSchematicPage has the same
        /// ID. Maps without a pin are skipped. Each map scans all pins, so the work grows with maps
        /// times pins.
        /// </summary>
        public void LoadMaps(IEnumerable<SchematicMap> maps)
        {
            foreach (var map in maps)
            {
                var child = m_vgMapGroupEditingWorkspace.AllPushPins.FirstOrDefault(p => p.MarkedSchematicPage.ID == map.ID);
                child?.ResetToDefault();
            }
        }

        /// <summary>
        /// Called when the vector graphics manager is ready to be used.
        /// </summary>
        void VectorGraphicsManager_BrowserReady(object sender, EventArgs e)
        {
            // The lookup is filled only once the manager is ready. Setting the default centre in
            // UpdateLookupLocations can then reach CentreMap, which calls into the manager.
            UpdateLookupLocations();
        }

        /// <summary>
        /// Called to undo the last action.
        /// </summary>
        private void undoToolBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Called to Redo the previous undone action.
        /// </summary>
        private void redoToolBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Called to add a new map.
        /// </summary>
        private void addMapToolBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            m_vgMapGroupEditingWorkspace.LoadAllMaps();
        }

        /// <summary>
        /// Called when the zoom amount is clicked, so that edits to it update the zoom again.
        /// </summary>
        private void barEditZoom_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Without this, every edit made after a manager-driven zoom update would be ignored
            // until the box was clicked.
            m_isUpdatingZoom = true;
        }

        /// <summary>
        /// Called to update the zoom factor based on the entered zoom amount.
        /// </summary>
        private void barEditZoom_EditValueChanged(object sender, EventArgs e)
        {
            // Skipped while the value was written by VectorGraphicsManager_ZoomUpdate, so a
            // reported zoom is not echoed back through SetZoom.
            if (m_isUpdatingZoom)
            {
                // Convert.ToInt32 turns a null EditValue into 0 and throws for a value it cannot
                // convert. The numeric mask limits typing to digits, so entering 150 requests a
                // zoom of 150.
                int zoomLevel = System.Convert.ToInt32(barEditZoom.EditValue);
                if (m_vgMapGroupEditingWorkspace.VectorGraphicsManager != null)
                {
                    m_vgMapGroupEditingWorkspace.VectorGraphicsManager.SetZoom(zoomLevel);
                }
            }
        }

        /// <summary>
        /// Called to reset the zoom factor back to the default (valid) position.
        /// </summary>
        private void barButtonResetZoom_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (m_vgMapGroupEditingWorkspace.VectorGraphicsManager != null)
                m_vgMapGroupEditingWorkspace.VectorGraphicsManager.ResetZoom(true);
        }

        /// <summary>
        /// Called to zoom in one level.
        /// </summary>
        private void barButtonZoomIn_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (m_vgMapGroupEditingWorkspace.VectorGraphicsManager != null)
                m_vgMapGroupEditingWorkspace.VectorGraphicsManager.ZoomIn();
        }

        /// <summary>
        /// Called to zoom out one level.
        /// </summary>
        private void barButtonZoomOut_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (m_vgMapGroupEditingWorkspace.VectorGraphicsManager != null)
                m_vgMapGroupEditingWorkspace.VectorGraphicsManager.ZoomOut();
        }

        /// <summary>
        /// Called when the vector graphics manager performs a zoom update (i.e. the mouse wheel).
        /// </summary>
        private void VectorGraphicsManager_ZoomUpdate(object sender, double amount)
        {
            // Cleared before the write below, so the EditValueChanged it raises does not call
            // SetZoom with the same amount. The flag stays false until the user clicks the box.
            m_isUpdatingZoom = false;
            // Amounts at or above int.MaxValue are capped. NaN fails the comparison and also shows
            // int.MaxValue. Otherwise Convert.ToInt32 rounds halves to even, so 112.5 shows 112
            // and 113.5 shows 114, and amounts below int.MinValue throw OverflowException.
            barEditZoom.EditValue = amount < int.MaxValue ? System.Convert.ToInt32(amount) : int.MaxValue;
        }

        /// <summary>
        /// Called to update the property grid.
        /// </summary>
        private void m_propertyGrid_CellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            // Only the EnableMapTiles row has an effect here. The new value is read from the
            // workspace's CurrentMapGroup, not from the event arguments, so this relies on that
            // group being the object the grid edits. SetMapGroup arranges this by giving both the
            // same group. If the manager is null, the change is not forwarded.
            var mapGroup = m_vgMapGroupEditingWorkspace.CurrentMapGroup;

            if (e.Row.Properties.FieldName == "EnableMapTiles")
            {
                m_vgMapGroupEditingWorkspace.VectorGraphicsManager?.EnableMapTiles(mapGroup.EnableMapTiles);
            }
        }

        /// <summary>
        /// Rebuilds the centre-map choices in three blocks: a Custom entry with no code or
        /// coordinates, then the cities in the current region in list order, then every other
        /// available city ordered by region display name. With current region AU the list starts
        /// Custom, Melbourne, Sydney, Brisbane, Adelaide, Perth, Darwin, Canberra, and the other
        /// regions follow.
        /// </summary>
        private void UpdateLookupLocations()
        {
            var items = new List<CityLocation> { new CityLocation(TS.Translate("Custom"), null, null) };

            var localLocations = new List<CityLocation>();
            var applicableLocations = GetAvailableCities();

            // This comparison relies on GetAvailableCities having already set Region on each
            // returned entry. RegionInfo.Equals matches on region name.
            localLocations.AddRange(applicableLocations.Where(l => RegionInfo.CurrentRegion.Equals(l.Region)));
            items.AddRange(localLocations);
            // Except compares with CityLocation.Equals, so it also removes any entry whose
            // coordinates match a local city or an earlier entry. With current region IL, for
            // example, the PS Jerusalem entry disappears as well. OrderBy is stable, so cities of
            // one region keep their list order.
            items.AddRange(applicableLocations.Except(localLocations).OrderBy(l => l.Region?.DisplayName));

            // Replaces the designer's type-only DataSource with the built list.
            lookupCentreMap.DataSource = items;

            // Only a missing or new group gets a default: the first local city, or Custom when the
            // current region has no city. An existing group keeps the lookup's current value. If
            // this write raises EditValueChanged, choosing Custom sends CentreMap to the
            // coordinate picker.
            if (parentMapGroupSchematic == null || parentMapGroupSchematic.IsNew())
                barItemCentreMap.EditValue = localLocations.FirstOrDefault() ?? items.FirstOrDefault();
        }

        private void lookupCentreMap_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
        {
            // e.Value is the chosen item, and EditValue still holds the previous one. A match
            // therefore means the user picked the same entry again, which raises no
            // EditValueChanged, so the map is centred here. A different pick is left to
            // CentreMap_EditValueChanged, so centring does not run twice. Custom never equals
            // itself, so picking it again does nothing here.
            if (e.CloseMode == PopupCloseMode.Normal && e.Value != null && e.Value.Equals(barItemCentreMap.EditValue))
            {
                CentreMap(e.Value as CityLocation);
            }
        }

        private void CentreMap_EditValueChanged(object sender, EventArgs e)
        {
            // The as cast turns any value that is not a CityLocation into null, which CentreMap
            // ignores.
            CentreMap(barItemCentreMap.EditValue as CityLocation);
        }

        /// <summary>
        /// Uses the entry's coordinates. An entry without them, the Custom one, asks
        /// SelectGpsCoordinatesForm.PickCoordinates instead, and a null result there cancels the
        /// move. The manager is then told to zoom to the point with a fixed zoom argument.
        /// </summary>
        private void CentreMap(CityLocation cityItem)
        {
            if (cityItem == null) return;

            var gps = cityItem.GpsCoordinates;

            if (gps == null)
                gps = SelectGpsCoordinatesForm.PickCoordinates();

            if (gps == null) return;

            // Centring on a group with tiles off turns tiles on in both the group and the manager,
            // so the group records the change and the map background appears at once.
            if (parentMapGroupSchematic != null && !parentMapGroupSchematic.EnableMapTiles)
            {
                parentMapGroupSchematic.EnableMapTiles = true;
                m_vgMapGroupEditingWorkspace.VectorGraphicsManager.EnableMapTiles(true);
            }

            m_vgMapGroupEditingWorkspace.VectorGraphicsManager.ZoomToLocation(new IXLAVO.Integriti.VectorGraphics.VGVec2D(gps), 12);
        }

        /// <summary>
        /// Collects the two-letter region codes of every specific culture the runtime knows, then
        /// keeps the CityLocations entries whose code is among them, setting Region on each as it
        /// goes. The code set comes from the platform's culture data, so the result can differ
        /// between machines. A new list is returned on each call, but it holds the same entry
        /// objects as CityLocations.
        /// </summary>
        public List<CityLocation> GetAvailableCities()
        {
            var locations = new List<CityLocation>();
            // Distinct collapses codes shared by several cultures; en-US and es-US, for example,
            // both give US.
            var regionCodes = CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(c => new RegionInfo(c.Name).TwoLetterISORegionName).Distinct().ToList();

            foreach (var item in CityLocations)
                if (item.IsRegionAvailable(regionCodes))
                    locations.Add(item);

            return locations;
        }

        private void barToggleSwitchEnableClustering_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Reads the new state from the toggle item raised in the event. The handler runs only
            // on changes, so the designer's initial checked state is not sent to the manager from
            // here.
            m_vgMapGroupEditingWorkspace.VectorGraphicsManager.EnableClustering(((BarToggleSwitchItem)e.Item).Checked);
        }
    }
}
