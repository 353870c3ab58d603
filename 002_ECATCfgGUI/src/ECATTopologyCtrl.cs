using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ECATCfg;

namespace ECATCfgGUI
{
    /// <summary>
    /// Draws the master's enabled slaves one per row in network order, each box with its port A on
    /// top and its other ports on the right, linked to the slave connected there (ECATNetworkGraph).
    /// A slave behind its parent's output port stays in the parent's column, one behind another port
    /// moves one column right; hot-connect groups start again in the first column.
    /// </summary>
    public class ECATTopologyCtrl : UserControl
    {
        const double BOX_W = 160, BOX_H = 40, ROW_H = 64, COL_W = 200, PORT_W = 18, PORT_H = 13;

        private readonly Canvas m_canvas = new Canvas();
        private ECATMaster m_master;
        private double m_scaleFactor = 1.0;

        public ECATTopologyCtrl()
        {
            Content = new ScrollViewer { Content = m_canvas, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        public void Init(ECATMaster master)
        {
            m_master = master;
        }

        public double ScaleFactor
        {
            get { return m_scaleFactor; }
            set
            {
                m_scaleFactor = value;
                m_canvas.LayoutTransform = new ScaleTransform(value, value);
            }
        }

        public void Draw()
        {
            m_canvas.Children.Clear();
            if (m_master == null)
                return;
            ECATSlave[] slaves = m_master.GetAllEnabledSlaves(true);
            var graph = new ECATNetworkGraph(m_master);
            var columns = new Dictionary<ECATSlave, int>();
            var portAPos = new Dictionary<ECATSlave, Point>();
            var links = new List<KeyValuePair<Point, ECATSlave>>();
            int maxColumn = 0;

            for (int row = 0; row < slaves.Length; row++)
            {
                ECATSlave slave = slaves[row];
                int column;
                if (!columns.TryGetValue(slave, out column))
                    column = 0;
                maxColumn = System.Math.Max(maxColumn, column);
                double x = 10 + column * COL_W, y = 20 + row * ROW_H;

                AddBox(x, y, BOX_W, BOX_H, slave.Name + "\n" + slave.Template.Caption);
                AddBox(x + 10, y - PORT_H, PORT_W, PORT_H, PortLabel(slave, ECATPortNum.A));
                portAPos[slave] = new Point(x + 10 + PORT_W / 2, y - PORT_H);

                int portRow = 0;
                foreach (ECATPort port in slave.Template.Ports)
                {
                    if (port.PortNum == ECATPortNum.A || port.PortType == ECATPortType.Unused)
                        continue;
                    double py = y + 1 + portRow++ * PORT_H;
                    AddBox(x + BOX_W, py, PORT_W, PORT_H, port.PortLabel);
                    ECATSlave next = graph.GetConnectedSlave(slave, port);
                    if (next == null)
                        continue;
                    columns[next] = column + ((port.PortNum == slave.Template.OutPortNum) ? 0 : 1);
                    links.Add(new KeyValuePair<Point, ECATSlave>(new Point(x + BOX_W + PORT_W, py + PORT_H / 2), next));
                }
            }

            foreach (var link in links)
            {
                Point from = link.Key, to = portAPos[link.Value];
                var line = new Polyline { Stroke = Brushes.Black, StrokeThickness = 1 };
                line.Points = new PointCollection { from, new Point(from.X + 8, from.Y), new Point(from.X + 8, to.Y - 6),
                    new Point(to.X, to.Y - 6), to };
                m_canvas.Children.Add(line);
            }
            m_canvas.Width = 40 + (maxColumn + 1) * COL_W;
            m_canvas.Height = 20 + slaves.Length * ROW_H;
        }

        private static string PortLabel(ECATSlave slave, ECATPortNum portNum)
        {
            ECATPort[] ports = slave.Template.Ports;
            return ((int)portNum < ports.Length) ? ports[(int)portNum].PortLabel : portNum.ToString();
        }

        private void AddBox(double x, double y, double width, double height, string text)
        {
            var box = new Border { Width = width, Height = height, BorderBrush = Brushes.Black, BorderThickness = new Thickness(1),
                Background = Brushes.White, Child = new TextBlock { Text = text, FontSize = (height < BOX_H) ? 9 : 12, Margin = new Thickness(2, 0, 2, 0) } };
            Canvas.SetLeft(box, x);
            Canvas.SetTop(box, y);
            m_canvas.Children.Add(box);
        }
    }
}
