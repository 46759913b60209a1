<%@ Page Language="C#" AutoEventWireup="true" Inherits="Map" ViewStateMode="Enabled" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="asp" %>
<%-- 014_part/src/map.aspx as the first commit has it, with three changes for the Web Application model under Mono:
     no CodeFile (Map.aspx.cs is built into TelreVo.Part014), the asp: prefix of the CalendarExtenders registered
     here, and <%#: %> (which Mono's page parser lacks) written as <%# HttpUtility.HtmlEncode(...) %>. --%>
<!DOCTYPE html>
<html>
    <head runat="server">
        <title>Obvofen Map</title>
        <link href="https://maxcdn.bootstrapcdn.com/bootstrap/3.3.7/css/bootstrap.min.css" rel="stylesheet" />
	    <script src="https://maxcdn.bootstrapcdn.com/bootstrap/3.3.7/js/bootstrap.min.js"></script>
			<link rel="stylesheet" href="Vendors/bootstrap/dist/css/bootstrap.min.css">
		<!--Font Awesome-->
		<link rel="stylesheet" href="Vendors/font-awesome/css/font-awesome.min.css">

		<!--Ionicons-->
		<link rel="stylesheet" href="dist/css/Ionicons/css/ionicons.min.css">

		<!--DataTable-->
		<link rel="stylesheet" href="dist/css/dataTables.bootstrap.css">

		<!--Iscroll-->
		<link rel="stylesheet" href="dist/css/iscroll.css">

		<!-- Date Time Picker Style -->
		<link rel="stylesheet" href="dist/css/jquery.datetimepicker.css">

		<link rel="stylesheet" href="dist/css/selectiz/selectize.bootstrap3.css">

		<link rel="stylesheet" href="dist/css/AdminLTE.min.css">
	
		<script src="dist/js/jquery-2.2.3.min.js"></script>

		<script src="ui/jquery.ui.core.js" type="text/javascript"></script>
		
		<script src="ui/jquery.ui.widget.js" type="text/javascript"></script>
		
		<script src="ui/jquery.ui.datepicker.js" type="text/javascript"></script>
		<link rel="stylesheet" href="ui/demos.css">
			<link rel="Stylesheet" href="css/ui/jquery.ui.all.css" />
		
		<script src="js/jquery-1.4.1.js" type="text/javascript"></script>
    <style type="text/css">
.embed-container {
  position: relative;
  padding-bottom: 56.25%;
  height: 0;
  overflow: hidden;
  max-width: 100%;
  height:250px;
} 
.embed-container iframe,
.embed-container object,
.embed-container embed {
      position: absolute;
      top: 0;
      left: 0;
      width: 100%;
      height: 100%;
}
    </style>    
    </head>
    <body>
    <form runat="server">
      <section class="content-header">

          </section>

          <!-- Main content -->
          <section class="content">
           <div class="row">
              <div class="col-md-12">
               
                <div class="box">
                  <div class="box-header ">
                      <div class="box-header with-border">
                      <h3 class="box-title">Live Location Tracking Maps...</h3>
                  </div>
                   <div class="col-sm-12">
                    <div class="col-sm-4"> </div>
                    <div class="col-sm-2">                   
                             <label>Date</label>
						

                            <asp:Panel ID="Panel53" runat="server">
                         <asp:TextBox ID="txtdate" runat="server" AutoPostBack="true"     CssClass="form-control datepicker" Width="115px"></asp:TextBox>
				
				 
								
									<asp:CalendarExtender ID="cal1" runat="server" Format="dd/MM/yyyy" TargetControlID="txtdate">  </asp:CalendarExtender>                                         </asp:Panel>
                                <ul class="dropdown-menu pull-right">
                                <li>
                                   <asp:Panel ID="Panel1" Visible="false" runat="server"  ViewStateMode="Enabled">
                            <asp:Label ID="Label1" runat="server" style="font-family:Times New Roman" 
                                 Text="PunchTo :"></asp:Label>
								 
					<asp:TextBox ID="txttodate" runat="server" CssClass="form-control datepicker" 
                            Width="115px"></asp:TextBox>
								
									<asp:CalendarExtender ID="CalendarExtender1" runat="server" 
                                        Format="dd/MM/yyyy" TargetControlID="txttodate">  </asp:CalendarExtender>                                          </asp:Panel>
                                    </li>
                                  </ul>
                          
                    </div>
                    <div class="col-sm-2">
                      <label>
                        Employee List</label>
                        <asp:DropDownList ID="cbodeptname" runat="server" CssClass="form-control select2" 
                             AutoPostBack="True" 
                            onselectedindexchanged="cbodeptname_SelectedIndexChanged">
                        </asp:DropDownList>
                    </div>  
                    <div class="col-sm-3">
                     <div style="height:10px;"></div>
                            <asp:CheckBox ID="chknewwindow" runat="server" ForeColor="Blue" 
                                    style="font-family:Amaze UI;font-size:Medium;cursor:pointer;" Text="Open in New Window" 
                                    Visible="false" />
                    </div>
               
                  <div class="col-sm-2">
                     <div style="height:20px;"></div>
                    <asp:Button ID="cmdShowReport" runat="server" CssClass="btn btn-primary" 
                                    Text="View Map" onclick="cmdShowReport_Click"/>
                            <asp:Button ID="Button1" runat="server" CssClass="btn btn-primary"  Visible="False"
                                    Text="Show Full-Track" onclick="Button1_Click"/>
                            <asp:Button ID="Button2" runat="server" CssClass="btn btn-primary" 
                                    Text="Back" onclick="Button2_Click"/>
                               
                    </div>            
                    </div>    
                  </div>
                 </div> 
                  </div>
                  </div>
               <div>
       <div id="divrptmarker" style="display: block;" runat="server" >
      
         
            <div class="table-responsive">
        <!-- this is table2-row2 -->
        <table class="table" id="table2">
          <tr>
            <td  height="20" align="left">
             
                <div id="customers_table">
                                          
                    <div style="height: 430px">
                        
                                
                                      <div class="embed-container"> 
                         
                                            
                                            
                                              <!--Creation of Markers, Rectangle and Circle Starts -->
    <div id="mapmarkers" style="display:none">

        <p>
        Lat: <input id="lat" type="text" /> 
        Long: <input id="lan" type="text" />
        Radius: <input id="rad" type="text" /> 

        <input type="button" value="Show Marker" onclick="SetNewMarker()" />
        <input type="button" value="Draw Circle" onclick="DrawCircle()" />
        </p>

    </div>
    
    <!-- Creation of Markers, Rectangle and Circle Ends -->

    <div class="container map" id="map123" runat="server">
        <script type="text/javascript">
       
   
            var infowindow;
            var markers = [];
            function initialize() {
          
                // InitialLatlong
                var centeron = new google.maps.LatLng(37.09024, -95.712891);
                // Google Map Options
                var Mapelement = document.getElementById("map123");
                var mapOptions = {
                    zoom: 4,
                    center: centeron,

                    mapTypeId: google.maps.MapTypeId.ROADMAP

                };
                // Create Google Map
                map = new google.maps.Map(Mapelement, mapOptions);
                infowindow = new google.maps.InfoWindow();
                google.maps.event.addListener(map, 'click', function () {
                    infowindow.close();
                });
                for (i = 0; i < markers.length; i++) {
                    var data = markers[i]
                    var myLatlng = new google.maps.LatLng(data.lat, data.lng);
                    var marker = new google.maps.Marker({
                        position: myLatlng,
                        map: map,
                        title: data.title
                    });
                    (function (marker, data) {
                        google.maps.event.addListener(marker, "click", function (e) {
                            infowindow.setContent(data.description);
                            infowindow.open(map, marker);

                        });
                    })(marker, data);

                }


            }
            window.onload = initialize;
    </script>
    </div>

    
  
  
      
      
  
<script type="text/javascript">

    var markers = [];
    function SetNewMarker() {

        var latitude = parseFloat(document.getElementById("lat").value);
        var longitude = parseFloat(document.getElementById("lan").value);

        var myLatlng = new google.maps.LatLng(latitude, longitude);

        var markerOptions = {
            position: myLatlng,
            map: map
        };

        var marker = new google.maps.Marker(markerOptions);
        var Infowindow = new google.maps.InfoWindow({
            content: 'Latitude:' + latitude + '<br />Longitude:' + longitude
        });

        google.maps.event.addListener(marker, "click", function () {
            Infowindow.open(map, marker);
        });
    }
    //Creating and Drawing Circle
    function DrawCircle() {

        var latitude = parseFloat(document.getElementById("lat").value);
        var longitude = parseFloat(document.getElementById("lan").value);
        var radius = parseFloat(document.getElementById("rad").value);

        var drawnCircle = new google.maps.Circle
        ({
            center: new google.maps.LatLng(latitude, longitude),
            radius: radius,
            map: map
        });
    };
    </script>
                                       
                              </div>           
                          
            
                           
					       </div>
					       <span><h5><b>&nbsp;</b></h5> </span>
				        </div>
                     </div>
           
            
        </table>
            </div>
        <!-- this is the end table2-->
            
        
    
      <!-- this div id is used for view report and to hide the table2 -->
         <div style="position:absolute; z-index:3;top:0; left:0; width:100%; height:100%; " 
        id="divviewrpt" runat="server">
      
                 
        </div>
        <!-- the  end div id is used for view report and to hide the table2-->
    
                       
               
                </div>
            </div>


   

 

  <script type="text/javascript">
    
      var map;
       var directionsService = new google.maps.DirectionsService();
        var directionsDisplay = new google.maps.DirectionsRenderer();
    function initialize() {
        var centeron;
        var zm;
        var Mapelement = document.getElementById("map123");
        

        if ($("#Hidden1").val() == "1") {
           
            var polylineOptions = new google.maps.Polyline({
                strokeColor: '#fd0612',
                strokeOpacity:1.9
            });


            var travelMode = google.maps.DirectionsTravelMode.DRIVING

            centeron = new google.maps.LatLng(markers[0].lat, markers[0].lng);
            zm = 20;
            var mapOptions = {
                zoom: zm,
                center: centeron,
                mapTypeId: google.maps.MapTypeId.ROADMAP
            };


            map = new google.maps.Map(Mapelement, mapOptions);
            directionsDisplay.setMap(map);

            if (markers.length > 1) {
                var Wayarr = [];

                for (var i = 1; i < markers.length - 1; i++) {


                    Wayarr.push({ location: new google.maps.LatLng(markers[i].lat, markers[i].lng), stopover: true })

                }

                var requestCity = {
                    origin: new google.maps.LatLng(markers[0].lat, markers[0].lng),
                    destination: new google.maps.LatLng(markers[markers.length - 1].lat, markers[markers.length - 1].lng),
                    waypoints: Wayarr,
                    travelMode: travelMode
                }


                directionsService.route(requestCity, function (result, status) {

                    if (status == google.maps.DirectionsStatus.OK) {
                        directionsDisplay.setDirections(result);


                    }


                });





                directionsDisplay.addListener('directions_changed', function () {
                    computeTotalDistanceRecord(directionsDisplay.getDirections());


                });


                displayRoute(new google.maps.LatLng(markers[0].lat, markers[0].lng), new google.maps.LatLng(markers[markers.length - 1].lat, markers[markers.length - 1].lng), directionsService,
              directionsDisplay);
            }
        }
        else {

            centeron = new google.maps.LatLng(37.09024, -95.712891);
            zm = 4;
            var mapOptions = {
                zoom: zm,
                center: centeron,
                mapTypeId: google.maps.MapTypeId.ROADMAP
            };
            map = new google.maps.Map(Mapelement, mapOptions);

            infowindow = new google.maps.InfoWindow();
            google.maps.event.addListener(map, 'click', function () {
                infowindow.close();
            });
            for (i = 0; i < markers.length; i++) {
                var data = markers[i]
                var myLatlng = new google.maps.LatLng(data.lat, data.lng);
                var marker = new google.maps.Marker({
                    position: myLatlng,
                    map: map,
                    title: data.title
                });
                (function (marker, data) {
                    google.maps.event.addListener(marker, "click", function (e) {
                        infowindow.setContent(data.description);
                        infowindow.open(map, marker);

                    });
                })(marker, data);

            }

        }
       


    }
    window.onload = initialize;
  </script>

  <script type="text/javascript">
      markers = [
      <asp:Repeater ID="rptMarkers" runat="server">
          <ItemTemplate>
              {
                  "title": '<%# HttpUtility.JavaScriptStringEncode(Convert.ToString(Eval("Name"))) %>',
                  "lat": '<%# HttpUtility.JavaScriptStringEncode(Convert.ToString(Eval("Latitude"))) %>',
                  "lng": '<%# HttpUtility.JavaScriptStringEncode(Convert.ToString(Eval("Longitude"))) %>',
                  "description": '<%# HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(Convert.ToString(Eval("Name")) + " " + Convert.ToString(Eval("date1")) + " " + Convert.ToString(Eval("time1")) + " " + Convert.ToString(Eval("Description")))) %>'
              }
          </ItemTemplate>
          <SeparatorTemplate>,</SeparatorTemplate>
      </asp:Repeater>
      ];
  </script>

  <div class="container">
      <asp:Label ID="lblReportDate" runat="server" Visible="false"></asp:Label>
      <rhp:DatePicker ID="txtdate1" runat="server" Visible="false" />
      <asp:Repeater ID="rptMarkers12" runat="server">
          <HeaderTemplate>
              <table class="table table-bordered">
                  <tr>
                      <th>Date</th>
                      <th>Time</th>
                      <th>Name</th>
                      <th>Location</th>
                      <th>Photo</th>
                  </tr>
          </HeaderTemplate>
          <ItemTemplate>
                  <tr>
                      <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("date1"))) %></td>
                      <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("time1"))) %></td>
                      <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Name"))) %></td>
                      <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Description"))) %></td>
                      <td><img src='<%# HttpUtility.HtmlEncode(Convert.ToString(Eval("ImageData"))) %>' width="60" alt="" /></td>
                  </tr>
          </ItemTemplate>
          <FooterTemplate>
              </table>
          </FooterTemplate>
      </asp:Repeater>
  </div>

  <input type="hidden" id="Hidden1" runat="server" />
  <input type="hidden" id="GFG" runat="server" />
    </form>
    </body>
</html>
