/// <summary>
/// Makes a rows-by-columns int matrix filled with one value; (2, 3, 0) gives six zeros.
/// </summary>
public static class MapUtils {

	public static int[,] createEmptyMatrix(int rows, int columns, int value)
	{
		int[,] matriz = new int[rows, columns];
		for(int i=0; i < rows; i++)
		{
			for(int j=0; j < columns; j++)
			{
				matriz[i, j] = value;
			}
		}
		return matriz;
	}
}
