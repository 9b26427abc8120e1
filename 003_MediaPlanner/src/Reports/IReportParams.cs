using System.Windows.Forms;
using System.Xml;

namespace MediaPlanner.Reports
{
	/// <summary>
	/// Определяет интерфейс, который должны реализовывать визуальные компоненты для определения параметров, которые передаются на сервер Microsoft Reporting Services.
	/// Данный компонент отображается в отдельном окне в программе, его можно использовать для просмотра объекта <see cref="System.Xml.XmlDocument"/>.
	/// </summary>
	public interface IReportParams
    {
		/// <summary>
		/// Открывает модальное окно редактирования параметров.
		/// </summary>
		DialogResult ShowDialog();
		/// <summary>
		/// Возвращает значение тега из таблицы секций. 
		/// </summary>
		string GetValue(string key);
		/// <summary>
		/// Returns the data shown in the window as an XmlDocument.
		/// </summary>
		XmlDocument GetTable();
	}
}
